/*
 * Makes a laser obstacle float up when the player touches it, then switches its beam on. Float
 * raises the object at 4.5 units per second until it reaches assignedPosition.y, and then sets
 * inAir. From that point FixedUpdate keeps the beam's collider and sprite in step with the global
 * PowerUpController laser flags.
 */
using UnityEngine;
using System.Collections;

public class FloatingLaser : MonoBehaviour {
	public Vector2 assignedPosition;
	public Vector2 hoverHeight;
	Animator anim;
	ArcherController player;
	public GameObject laser;
	bool floating;
	bool inAir;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player").GetComponent<ArcherController> ();
		anim = GetComponent<Animator> ();
		inAir = false;
	}

	void FixedUpdate () {
		if (!PowerUpController.lasersOff && inAir)
			laser.GetComponent<Collider2D> ().enabled = true;
		else if (PowerUpController.lasersOff)
			laser.GetComponent<Collider2D> ().enabled = false;
		if (!PowerUpController.laserSpriteOff && inAir)
			laser.GetComponent<SpriteRenderer> ().enabled = true;
		else if (PowerUpController.lasersOff)
			laser.GetComponent<SpriteRenderer> ().enabled = false;
	}
	void OnTriggerEnter2D (Collider2D coll) {
		// The floating flag makes sure the float starts only once.
		if (coll.tag == "Player" && !floating) {
			floating = true;
			StartCoroutine ("Float");
		}
	}
	IEnumerator Float() {
		anim.Play ("Floating");
		do {
			transform.position = new Vector2 (transform.position.x, transform.position.y + 4.5f * Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		} while (transform.position.y < assignedPosition.y);
		laser.GetComponent<Animator> ().enabled = true;
		laser.GetComponent<Collider2D> ().enabled = true;
		inAir = true;
		yield return 0;
	}
}
