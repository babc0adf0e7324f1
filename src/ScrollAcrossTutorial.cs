/*
 * Scrolls this object left in a loop while the tutorial archer is running, snapping back after
 * each tileSize of travel.
 */
using UnityEngine;

public class ScrollAcrossTutorial : MonoBehaviour {
	public float scrollSpeed;
	public float tileSize;
	float position;
	Vector3 startPosition;

	// Use this for initialization
	void Start () {
		startPosition = transform.position;
		position = 0;
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(TutorialArcherController.running == true)
		{
			position+= 1* Time.deltaTime;
			// Wraps the offset into [0, tileSize): with tileSize 10, an offset of 12 gives 2.
			float newPosition = Mathf.Repeat (position * scrollSpeed, tileSize);
			transform.position = startPosition - Vector3.right *newPosition;
		}
	}
}
