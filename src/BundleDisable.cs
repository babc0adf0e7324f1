using UnityEngine;
using UnityEngine.UI;

public class BundleDisable : MonoBehaviour 
{
	//DESCRIPTION: Disables/Enables buttons depending on whether it has been purchased or not

	// Use this for initialization
	void Start () 
	{
		// This only ever hides the button and never re-enables it.
		if (PersistentData.instance.bundlePurchased == true) 
		{
			gameObject.GetComponent<Button> ().interactable = false;
			gameObject.GetComponent<Image> ().enabled = false;
		}
	}
	
	/// <summary>
	/// Runs the same check as Start, for use when bundlePurchased changes during the scene.
	/// </summary>
	public void DisableBundleButton ()
	{
		if (PersistentData.instance.bundlePurchased == true) 
		{
			gameObject.GetComponent<Button> ().interactable = false;
			gameObject.GetComponent<Image> ().enabled = false;
		}
	}
}
