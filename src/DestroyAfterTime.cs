using UnityEngine;

public class DestroyAfterTime : MonoBehaviour 
{
	//DESCRIPTION: This script destroys the game object after a set time

	//Seconds until destroy
	public float time;

	// Use this for initialization
	void Start () 
	{
		// time is in seconds. A value of 0 removes the object at the end of the current frame.
		Destroy (gameObject, time);
	}
}
