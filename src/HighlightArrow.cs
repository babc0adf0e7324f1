using UnityEngine;

public class HighlightArrow : MonoBehaviour {
	public Sprite explosive;
	public Sprite normal;
	ArcherController player;
	// Use this for initialization
	void Start () {
		// Requires an object named Player holding an ArcherController.
		player = GameObject.Find("Player").GetComponent<ArcherController>();
	
	}
	
	// Update is called once per frame
	void Update () {
		// Reassigned every frame to follow arrow switches.
		if(player.explosiveArrow){
			gameObject.GetComponent<UnityEngine.UI.Image>().sprite = explosive;
		}
		else{
			gameObject.GetComponent<UnityEngine.UI.Image>().sprite = normal;
		}
	}
}
