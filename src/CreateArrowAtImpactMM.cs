using UnityEngine;

public class CreateArrowAtImpactMM : MonoBehaviour {

	private AudioSource sound;
	public GameObject arrow;
	float rotation;
	float vX, vY;
	Vector3 pos;
	GameObject newArrow;
	private ArcherControllerMM player;

	void Start(){
		player = GameObject.Find ("MMPlayer").GetComponent<ArcherControllerMM> ();
		newArrow = this.gameObject;
		sound = GetComponent<AudioSource>();

	}

	// Update is called once per frame
	void Update () {

		//Calculate angle of new arrow when force is set.
		vX = newArrow.GetComponent<Rigidbody2D>().velocity.x;
		vY = newArrow.GetComponent<Rigidbody2D>().velocity.y;
		pos = newArrow.transform.position;
		// Facing right or straight up/down uses the plain arctangent; a vertical drop with vX of 0
		// gives ±infinity, and Atan of that is ±π/2.
		if (vX >= 0) {
			rotation = Mathf.Atan (vY / vX);

		} else {
			// Moving left adds roughly π so the arrow points backwards along its path instead of
			// mirroring to the right.
			rotation = 3.14f + Mathf.Atan (vY / vX);
		}
		// Converting with 3.14 in both places cancels out, so π/2 becomes exactly 90 degrees.
		newArrow.transform.localEulerAngles = new Vector3 (0, 0, rotation * 180f / 3.14f);
	}

	//What to do when the arrow hits something.
	void OnTriggerEnter2D (Collider2D hitObject) {
		if (hitObject.tag == "Ground") {
			// The stuck arrow is placed at a fixed ground height of 1.97, just ahead of the last
			// known x.
			Instantiate (arrow, new Vector2 (pos.x+0.1f,1.97f), this.transform.rotation);
			Destroy (this.gameObject);
			AudioController.arrowLand.Play ();
		} 

	}
}
