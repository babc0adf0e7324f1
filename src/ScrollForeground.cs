/*
 * Loops this object leftward while the player runs, and lets callers swap the sprite on it and its
 * children. FixedUpdate adds elapsed time, four times faster in warp speed, and wraps the offset
 * into one tile.
 */
using UnityEngine;

public class ScrollForeground : MonoBehaviour {

	public float scrollSpeed;
	public float tileSize;
	private Vector3 startPosition;
	private ArcherController player;
	float position;

	public string levelName;
	string areaZone;

	public Sprite[] areas;

	void Start () {
		
		player = GameObject.Find("Player").GetComponent<ArcherController>();
		startPosition = transform.position;
		position = 0;
	}

	//Move the background over to give the foreground infinite scrolling for day and night.
	void FixedUpdate () {
		if (player.running == true && PowerUpController.warpSpeed==false) {
			position += 1 * Time.deltaTime;
			// For example, scrollSpeed 2, tileSize 10 and position 6 give 12, which wraps to 2.
			float newPosition = Mathf.Repeat (position * scrollSpeed, tileSize);
			transform.position = startPosition - Vector3.right * newPosition;

		} else if (player.running == true && PowerUpController.warpSpeed==true) {
			position += 4 * Time.deltaTime;
			float newPosition = Mathf.Repeat (position * scrollSpeed, tileSize);
			transform.position = startPosition - Vector3.right * newPosition;
		}
	}

	//Changes the foreground based off of array images input.
	public void ChangeImage(int i) {
		SpriteRenderer[] render = gameObject.transform.GetComponentsInChildren<SpriteRenderer> ();
		for (int j = 0; j < render.Length; j++) {
			// A null entry leaves the current sprites unchanged.
			if (areas [i] != null) {
				render [j].sprite = areas [i];
			}
		}
	}
}
