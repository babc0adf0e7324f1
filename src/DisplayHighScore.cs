using UnityEngine;
using UnityEngine.UI;


//Show the current high score in settings menu, and will show when highscore resets.
public class DisplayHighScore : MonoBehaviour {

	int CHS;
	HighScore1 HSCheck;
	private Text highscore;

	void Start () {

		highscore = this.gameObject.GetComponent<Text> ();

	}

	void Update() {

		// Read every frame so a reset or a new best during play shows at once.
		CHS = (int)HighScore1.currentHS1;

		highscore.text = CHS.ToString ();
	}
}
