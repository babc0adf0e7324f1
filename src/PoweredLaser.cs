/*
 * Handles a laser turret that a projectile can shut down. Each frame, Update turns the child
 * Beam's collider and sprite on only while the global laser flags allow it and the turret has not
 * been hit. A projectile hit sets hit for good, hides the reticle, plays the explosion and turns
 * the parent chassis off.
 */
using UnityEngine;

public class PoweredLaser : MonoBehaviour {
	Transform beam;
	Transform chassis;
	SpriteRenderer reticle;
	Color transparent;
	Animator anim;
	bool hit;
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator> ();
		beam = gameObject.transform.FindChild ("Beam");
		reticle = gameObject.transform.FindChild ("Reticle").GetComponent<SpriteRenderer> ();
		chassis = gameObject.transform.parent;
		// A default Color has every channel at zero, so clearing alpha makes this fully
		// transparent.
		transparent.a = 0;
	}

	// Update is called once per frame
	void Update () {
		if (!PowerUpController.lasersOff && !hit)
			beam.GetComponent<Collider2D> ().enabled = true;
		else
			beam.GetComponent<Collider2D> ().enabled = false;
		if (!PowerUpController.laserSpriteOff && !hit)
			beam.GetComponent<SpriteRenderer> ().enabled = true;
		else
			beam.GetComponent<SpriteRenderer> ().enabled = false;
	}
	void OnTriggerEnter2D (Collider2D coll) {
		// Once hit is set, Update keeps the beam off for the rest of the turret's life.
		if (coll.tag == "Projectile") {
			hit = true;
			StartCoroutine (setCameraSize.Shake (.15f, .15f, 1));
			GetComponent<Collider2D> ().enabled = false;
			reticle.color = transparent;
			beam.GetComponent<SpriteRenderer> ().enabled = false;
			beam.GetComponent<Animator> ().enabled = false;
			anim.Play ("Explode");
			AudioController.explosion.Play ();
			beam.GetComponent<Collider2D> ().enabled = false;
			chassis.GetComponent<Animator> ().Play ("Off");
			// In the tutorial, destroying the turret moves play on to the next obstacle.
			if (ArcherController.tutorial) {
				ArcherController.nextObstacle = true;
			}
		}
	}

}
