/*
 * Shows a night overlay, lamp light and middle background while the Score's night flag is set,
 * polling that flag every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class dayToNight : MonoBehaviour {

	Animator anim;
	Score score;
	float points;
	bool scrNight;
	/// <summary>
	/// Edge guard: true means the next switch to night fades in, so each animation starts once per
	/// transition rather than every frame.
	/// </summary>
	bool fading = true;
	public GameObject lampLight;
	public GameObject midBack;
	// Use this for initialization
	void Start () {
		midBack.GetComponent<Renderer> ().enabled = false;
		lampLight.GetComponent<Renderer>().enabled = false;
		GetComponent<Renderer> ().enabled = false;
		score = GameObject.Find ("Score").GetComponent<Score> ();
		anim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		scrNight = score.night;
		if (scrNight && fading) {
			fading = false;
			anim.Play ("NightFadeIn");
			lampLight.GetComponent<Renderer> ().enabled = true;
			midBack.GetComponent<Renderer> ().enabled = true;
			GetComponent<Renderer> ().enabled = true;
		}

		if (!scrNight && !fading) {
			fading = true;
			StartCoroutine ("FadeOut");
		}

	}

	IEnumerator FadeOut(){
		anim.Play ("NightFadeOut");
		// The renderers stay on for one second so NightFadeOut can play before they are hidden.
		yield return new WaitForSeconds (1.0f);
		lampLight.GetComponent<Renderer>().enabled = false;
		midBack.GetComponent<Renderer> ().enabled = false;
		GetComponent<Renderer> ().enabled = false;
	}
}
