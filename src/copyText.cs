using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the parent EndGameText phrase every frame, so changes show without any event.
/// </summary>
public class copyText : MonoBehaviour {
	public string phrase;
	EndGameText textCopy;
	Text quote;

	// Use this for initialization
	void Start () {
		textCopy = GetComponentInParent<EndGameText>();
		quote = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		phrase = textCopy.phrase;
		
		quote.text = phrase;
	}
}
