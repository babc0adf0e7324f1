using UnityEngine;
using System.Collections;

public class BossExplosion : MonoBehaviour
{
	//DESCRIPTION: This script plays the explosions for boss level 2 when it is destroyed

	private Animator[] flashes = new Animator[6];

	// Use this for initialization
	void Start () 
	{
		//Get all animators in array
		flashes = gameObject.transform.GetComponentsInChildren<Animator> ();
		// This object and its children need at least six Animators, and GetComponentsInChildren
		// includes this object's own. Each Animator should start disabled so that enabling it
		// begins its flash.
		StartCoroutine (FlashSequence ());
	}

	//Enable all animators with a brief pause
	private IEnumerator FlashSequence()
	{
		flashes [0].enabled = true;

		yield return new WaitForSeconds (0.1f);

		flashes [1].enabled = true;

		yield return new WaitForSeconds (0.1f);

		flashes [2].enabled = true;

		yield return new WaitForSeconds (0.1f);

		flashes [3].enabled = true;

		yield return new WaitForSeconds (0.1f);

		flashes [4].enabled = true;

		yield return new WaitForSeconds (0.1f);

		flashes [5].enabled = true;

		// The whole sequence lasts 5 × 0.1 + 0.3 = 0.8 s before the object is removed.
		yield return new WaitForSeconds (0.3f);

		//Destroy Object
		Destroy (gameObject);
	}
}
