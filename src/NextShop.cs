using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both callbacks are empty, so this component has no behaviour.
/// </summary>
public class NextShop : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
	
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

}
