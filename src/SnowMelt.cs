/*
 * Waits 2.75 seconds of game time, plays the SnowMelt animation, then hides the renderer 0.4
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SnowMelt : MonoBehaviour {

	Animator anim;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		StartCoroutine (SnowMeltAnim ());
	}
	
	IEnumerator SnowMeltAnim()
	{
		yield return new WaitForSeconds (2.75f);
		anim.Play ("SnowMelt");
		yield return new WaitForSeconds(0.4f);
		GetComponent<Renderer> ().enabled = false;
	}
}
