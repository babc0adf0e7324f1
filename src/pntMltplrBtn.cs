/*
 * Caches the Text component on its own object when the scene starts.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GooglePlayGames;

public class pntMltplrBtn : MonoBehaviour {
	Text pntTxt;

	// Use this for initialization
	void Start () {
		pntTxt = GetComponent<Text>();
	}

}
