using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the fixed label "6 Jars" every frame.
/// </summary>
public class invCost : MonoBehaviour {

    Text costTxt;
	// Use this for initialization
	void Start () {
        costTxt = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        costTxt.text =6.ToString() + " Jars";
    }
}
