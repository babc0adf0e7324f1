/*
 * Scrolls this object left in a repeating loop while the "MMPlayer" archer is running, and swaps
 * all child sprites to one area image.
 */
using UnityEngine;

public class ScrollForegroundMM : MonoBehaviour
{
	public float scrollSpeed;
	public float tileSize;
	private ArcherControllerMM player;
	private float position;
	public string levelName;
	private string areaZone;
	public Sprite[] areas;
	private Vector3 startPosition;

	// Use this for initialization
	void Start()
	{

		player = GameObject.Find ("MMPlayer").GetComponent <ArcherControllerMM> ();

		// Store the starting position
		startPosition = transform.position;
		position = 0;


	}

	void Update() {

		if (player.running == true) {

			position = position + 1 * Time.deltaTime;

			// Wraps the offset into [0, tileSize), so the strip snaps back seamlessly; e.g.
			// position 3, scrollSpeed 2, tileSize 5 gives 6, which wraps to 1.
			float x = Mathf.Repeat(position * scrollSpeed, tileSize);

			transform.position = startPosition - Vector3.right * x;

		}



	}


	public void ChangeImage (int i) {

		SpriteRenderer[] sprites = gameObject.transform.GetComponentsInChildren<SpriteRenderer> ();

		for (int x = 0; x < sprites.Length; x ++) {

			// A null area entry leaves every sprite unchanged.
			if (areas [i] != null) {

				sprites [x].sprite = areas [i];

			}

		}

		// Runs after the swap, even when no sprite changed.
		SpritePaletteSetter.instance.SetPalette ();

	}



}
