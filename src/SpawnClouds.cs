/*
 * Spawns one of three cloud prefabs at this object's x, up to 1.5 units above or below it, then
 * repeats after a random pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnClouds : MonoBehaviour {

	public GameObject cloud1, cloud2, cloud3, cloud4;
	private float cloud;
	// Use this for initialization
	void Start () {
		StartCoroutine ("SpawnCloudRepeating");
	}

	IEnumerator SpawnCloudRepeating(){
		// The integer overload excludes the upper bound, so this yields 1, 2 or 3.
		cloud = Random.Range (1, 4);
		if (cloud == 1) {
			Instantiate (cloud1, new Vector2 (this.transform.position.x, this.transform.position.y + Random.Range (-1.5f, 1.5f)), Quaternion.identity);
		}
		if (cloud == 2) {
			Instantiate (cloud2, new Vector2 (this.transform.position.x, this.transform.position.y + Random.Range (-1.5f, 1.5f)), Quaternion.identity);
		}
		if (cloud == 3) {
			Instantiate (cloud3, new Vector2 (this.transform.position.x, this.transform.position.y + Random.Range (-1.5f, 1.5f)), Quaternion.identity);
		}
		// With integer bounds the pause is 10 to 44 whole seconds.
		yield return new WaitForSeconds (Random.Range (10, 45));
		StartCoroutine ("SpawnCloudRepeating");
	}
}
