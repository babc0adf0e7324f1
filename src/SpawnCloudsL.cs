/*
 * Spawns one of six cloud prefabs at this object's x every 15 to 20 seconds. Each run restarts the
 * coroutine by name after its wait and then ends, which keeps the loop going without a while.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnCloudsL : MonoBehaviour {

	public GameObject cloud1, cloud2, cloud3, cloud4, cloud5, cloud6;
	private float cloud;

	// Use this for initialization
	void Start () {
		StartCoroutine ("SpawnCloudRepeating");
	}

	IEnumerator SpawnCloudRepeating(){
		// Integer overload, so the result is 1 to 6, one value per prefab.
		cloud = Random.Range (1, 7);
		if (cloud == 1) {
			Instantiate (cloud1, new Vector2 (this.transform.position.x, Random.Range (3f, 2f)), Quaternion.identity);
		}
		if (cloud == 2) {
			Instantiate (cloud2, new Vector2 (this.transform.position.x,Random.Range (3f, 2f)), Quaternion.identity);
		}
		if (cloud == 3) {
			Instantiate (cloud3, new Vector2 (this.transform.position.x, Random.Range (3f, 2f)), Quaternion.identity);
		}
		if (cloud == 4) {
			// Prefabs 4 to 6 take their height from a lower pair of bounds than prefabs 1 to 3.
			Instantiate (cloud4, new Vector2 (this.transform.position.x, Random.Range (2.5f, 1.5f)), Quaternion.identity);
		}
		if (cloud == 5) {
			Instantiate (cloud5, new Vector2 (this.transform.position.x, Random.Range (2.5f, 1.5f)), Quaternion.identity);
		}
		if (cloud == 6) {
			Instantiate (cloud6, new Vector2 (this.transform.position.x, Random.Range (2.5f, 1.5f)), Quaternion.identity);
		}
		yield return new WaitForSeconds (Random.Range (15f, 20f));
		StartCoroutine ("SpawnCloudRepeating");
	}
}
