using UnityEngine;
using UnityEngine.UI;

public class BonusMultiplier : MonoBehaviour {

	Score score;
	private int bnsx;
	private string bnsxstring;
	private Text bonusx;

	// Use this for initialization
	void Start () {
		
		score = GameObject.Find ("Score").GetComponent<Score> ();
		bonusx = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The multiplier starts at 1, so the display shows the bonus above base; 1 shows as 0.
		bnsx = score.bonusMultiplier - 1;
		bnsxstring = bnsx.ToString ();
		bonusx.text = bnsxstring;

	}
}
