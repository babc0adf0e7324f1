using UnityEngine;

public class Bomber : MonoBehaviour 
{
	//Description: This script dictates the flying bombers in boss level 3

	public GameObject bomb;
	private Animator anim;

	void Start ()
	{
		anim = GetComponent<Animator> ();
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.tag == "Player") 
		{
			// Drops one bomb each time the Player enters the trigger. The Animator needs a state
			// named "Empty".
			Instantiate (bomb, transform.position, Quaternion.identity);
			anim.Play ("Empty");
		}
	}
}
