using UnityEngine;

public class CreateArrowAtImpactTutorial : MonoBehaviour {

	private AudioSource sound;
	public GameObject arrow;
	float rotation;
	float vX, vY;
	Vector3 pos;
	GameObject newArrow;
	private ArcherController player;
	private bool canHit = true;

	void Start(){
		player = GameObject.Find ("Player").GetComponent<ArcherController> ();
		newArrow = this.gameObject;
		sound = GetComponent<AudioSource>();

	}

	// Update is called once per frame
	void Update () {

		//Calculate angle of new arrow when force is set.
		vX = newArrow.GetComponent<Rigidbody2D>().velocity.x;
		vY = newArrow.GetComponent<Rigidbody2D>().velocity.y;
		pos = newArrow.transform.position;

		// Only the plain arctangent is used, so an arrow flying left is drawn mirrored to face
		// right.
		rotation = Mathf.Atan (vY / vX);
		newArrow.transform.localEulerAngles = new Vector3 (0, 0, rotation * 180f / 3.14f);



	}

	//What to do when the arrow hits something.
	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.tag == "Target") {
			// A target hit advances the slide at once; the ground branch below checks hitTarget so
			// it does not advance a second time.
			GameObject.Find ("UIManager").GetComponent<TutUIManager> ().GoToNextSlide ();
		}

		//If hit the ground instantiate an arrow in the ground, go to the next slide if the target wasn't hit, and destroy self.
		if (coll.tag == "Ground") {
			Instantiate (arrow, new Vector2 (pos.x+0.1f,1.97f), this.transform.rotation);
			// Only a miss moves on from the ground hit, since a target hit has already changed the
			// slide.
			if (!TutUIManager.hitTarget) {
				GameObject.Find ("UIManager").GetComponent<TutUIManager> ().GoToNextSlide ();
			}
			Destroy (this.gameObject);
		} 

	}
}
