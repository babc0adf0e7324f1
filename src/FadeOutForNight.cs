using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeOutForNight : MonoBehaviour {

	private Animator anim;
	private Score score;
	private bool scrNight;
	private bool fading;

	// Use this for initialization
	void Start () {
		score = GameObject.Find ("Score").GetComponent<Score> ();
		anim = GetComponent<Animator> ();
		anim.enabled = false;
	}

	// Update is called once per frame
	void Update () {
		scrNight = score.night;
		//When its night, play the fade away anim.
		if (scrNight == true && fading == true) {
			anim.Play ("FadeAwayBack");
			anim.enabled = true;
			fading = false;
		}

		//When its day, play the fade out anim.
		if (scrNight == false && fading == false) {
			fading = true;
			StartCoroutine ("FadeOut");
		}
	}

	IEnumerator FadeOut() {
		anim.Play ("FadeInBack");
		yield return new WaitForSeconds (1f);
		// The animator is switched off after a second so the fade holds its last frame.
		anim.enabled = false;
	}
}
