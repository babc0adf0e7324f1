/*
 * Slides this object left from where it started, scrollSpeed units per second, but only while the
 * MMPlayer's controller reports running.
 */
using UnityEngine;

public class ScrollAcrossMM : MonoBehaviour 
{
	private ArcherControllerMM player;

	public float scrollSpeed = 3f;
	private float position;
	private Vector3 startPosition;

	void Start () 
	{
		position = 0;
		startPosition = (transform.position);
		player = GameObject.Find("MMPlayer").GetComponent<ArcherControllerMM>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(player.running == true)
		{
			position += 1* Time.deltaTime;
			// The two-argument Vector3 constructor resets z to 0.
			transform.position = new Vector3( startPosition.x - (scrollSpeed)*position, transform.position.y);
		}
	}
}
