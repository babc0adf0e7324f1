using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Only caches its Text component.
/// </summary>
public class pntLvl : MonoBehaviour {

    Text lvlText;
	// Use this for initialization
	void Start () {

        lvlText = GetComponent<Text>();
    }
}
