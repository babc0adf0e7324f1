using UnityEngine;
using UnityEngine.UI;

public class PJarCount : MonoBehaviour {

	PauseGame pauseGame;
	private int pJarCount;
	private Text pJarText;

	// Use this for initialization
	void Start () {
		pauseGame = GameObject.Find ("UIManager").GetComponent<PauseGame> ();
		pJarText = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		pJarCount = pauseGame.pJarCount;
		pJarText.text = "X" + pJarCount.ToString ();

	}
}
