using UnityEngine;

//Object that has the fade in when there is a snow stage for the foreground.
public class SnowHaze : MonoBehaviour {


	private Animator anim;
	private bool haze;
	private Score score;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		haze = false;
		GetComponent<Renderer> ().enabled = false;
		score = GameObject.Find ("Score").GetComponent<Score> ();
	}

	void Update () {
		// haze tracks the current state, so each animation starts once per change and not every
		// frame.
		if (score.snow==true && haze == false) {
			anim.Play ("HazeIn");
			GetComponent<Renderer> ().enabled = true;
			haze = true;
		}

		if (score.snow == false && haze == true) {
			anim.Play ("HazeOut");
			GetComponent<Renderer> ().enabled = false;
			haze = false;
		}
	}
}
