using UnityEngine;
using UnityEngine.UI;

public class liveScore : MonoBehaviour {
	Score score;
	int scoreInt;
	Text liveScr;

	// Use this for initialization
	void Start () {
		score = GameObject.Find ("Score").GetComponent<Score> ();
		liveScr = this.gameObject.GetComponent <Text> ();
		
	}
	
	// Update is called once per frame
	void Update () {
		// The cast drops the fractional part, so 12.9 points shows as 12.
		scoreInt = (int)score.points;
		liveScr.text = scoreInt.ToString () ;
	}
}
