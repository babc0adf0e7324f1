/*
 * Removes this object when it enters a trigger tagged Destroy, and removes it on request unless it
 * is tagged Cloud.
 */
using UnityEngine;

public class DestroyEverything : MonoBehaviour {

	private ArcherController player;

	void Awake ()
	{
		player = GameObject.Find("Player").GetComponent<ArcherController> ();
	}

	public void DestroyObjectsSequence() {
			if (this.gameObject.tag != "Cloud") {
				Destroy (this.gameObject);
			}
		}

	void OnTriggerEnter2D(Collider2D coll) {
		//Destroy objects when they reach the destroy trigger.
		if (coll.tag == "Destroy") {
			Destroy (this.gameObject);
		}
	}
}
