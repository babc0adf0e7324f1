/*
 * Sets the main camera's orthographic size at startup to screen height over 64, divided by the
 * smallest whole number that brings it to 6.25 or less.
 */
using UnityEngine;


public class setCameraSizeMM : MonoBehaviour {

	private Camera cameraScreen;
	private float scale;

	private float next = 0;

	void Awake()
	{
		cameraScreen = Camera.main.GetComponent<Camera>();
	}

	// Use this for initialization
	void Start () {
		do
		{
			next+=1;
			print(next);
			// For a height of 1080 this gives 16.875, then 8.4375, then 5.625 when next is 3.
			scale = Screen.height / 64f / next;

		} while (scale > 6.25);
		
			cameraScreen.orthographicSize = scale;
			print(scale);
	}


}
