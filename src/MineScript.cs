/*
 * Handles a mine whose parent object is removed when the player touches it, when it meets a
 * Destroy-tagged collider, or whenever a boss is present. On contact it plays the explosion sound
 * and animation and destroys the parent after 0.462 s.
 */
using UnityEngine;
using System.Collections;
public class MineScript : MonoBehaviour {
	ArcherController player;
	setCameraSize shake;
	Animator anim;
	AudioSource explode;
	// Use this for initialization
	void Awake () {
		shake = GameObject.Find ("PlayerCamera").GetComponent<setCameraSize> ();
		player = GameObject.Find ("Player").GetComponent<ArcherController> ();
		anim = gameObject.transform.GetComponentInParent<Animator> ();
		explode = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {
		// Checked every frame, so mines disappear as soon as a boss fight starts.
		if (player.bossExists)
			Destroy (gameObject.transform.parent.gameObject);
	}
	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.tag == "Player")
			StartCoroutine ("Explode");
		if (coll.tag == "Destroy")
			Destroy (gameObject.transform.parent.gameObject);
	}
	IEnumerator Explode() {
		AudioController.explosion.Play ();
		anim.Play ("Explode");
		yield return new WaitForSeconds (.462f);
		Destroy (gameObject.transform.parent.gameObject);
	}
}
