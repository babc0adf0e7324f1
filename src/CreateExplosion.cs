/*
 * Turns a projectile each frame to face along its Rigidbody2D velocity, and replaces it with the
 * explosion prefab when it touches anything not tagged Player or Enemy.
 */
using UnityEngine;

public class CreateExplosion : MonoBehaviour {

	public GameObject explosion;
	private bool triggered;
	Vector3 pos;
	GameObject newArrow;
	float vX, vY;
	float rotation;

	// Use this for initialization
	void Start () {
		newArrow = this.gameObject;
	}

	void Update(){
		pos = this.gameObject.transform.position;
		vX = newArrow.GetComponent<Rigidbody2D>().velocity.x;
		vY = newArrow.GetComponent<Rigidbody2D>().velocity.y;
		pos = newArrow.transform.position;
		rotation = Mathf.Atan (vY / vX);
		newArrow.transform.localEulerAngles = new Vector3 (0, 0, rotation * 180f / 3.14f);
	}

	


	void OnTriggerEnter2D(Collider2D coll)
	{
		
		if ((coll.tag != "Player") && (coll.tag != "Enemy")) {
			// pos comes from the last Update, so the explosion appears where the projectile was
			// that frame.
			Instantiate (explosion, pos, Quaternion.identity);
			Destroy (this.gameObject);
		}
	}

}
