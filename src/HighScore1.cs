/*
 * Tracks the high score for the chosen difficulty in static fields, then saves a new best and
 * reports achievements through Unity's Social API at the end of a round. Awake loads the saved
 * data for that difficulty and caches the Score component. Update copies a beaten record into
 * currentHS1 for display. UpdateScore is static and needs Awake to have set getScore first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class HighScore1 : MonoBehaviour {
	static Score getScore;
	public static float currentHS1;
	long highScore;
	static float scoreLastRound;
	static ArcherController player;
	public static float deathCount;
	public static bool addCount = true;
	public static int difficulty;

	void Awake() {
		difficulty = PersistentData.instance.difficulty;
		PersistentData.instance.LoadGameData (difficulty);
		player = GameObject.Find("Player").GetComponent<ArcherController>();
		getScore = GameObject.Find ("Score").GetComponent<Score> ();
		currentHS1 = PersistentData.instance.highScore;
	}

	void Update() {
		if (getScore != null) {
			scoreLastRound = getScore.points;

			// Comparing with the saved record rather than currentHS1 lets currentHS1 follow the
			// live score while the stored value waits for UpdateScore to save it.
			if (scoreLastRound > PersistentData.instance.highScore) {
				currentHS1 = scoreLastRound;
			}
		}
	}

	//Update the score and send leaderboard progress updates.
	public static void UpdateScore() {
		scoreLastRound = getScore.points;

		if (scoreLastRound > PersistentData.instance.highScore) {
			PersistentData.instance.highScore = scoreLastRound;
			PersistentData.instance.SaveGameData (difficulty);
			PersistentData.instance.ReportScoreToGooglePlay (currentHS1);
		}

		// The three thresholds are checked independently, so a score above 5,000,000 reports all
		// three achievements. Each ID is set per platform and stays empty on other platforms.
		if (getScore.points > 500000 && Social.localUser.authenticated) {

			string achieve = string.Empty;
			if (Application.platform == RuntimePlatform.Android) {
				achieve = "GOOGLE_PLAY_ACHIEVEMENT_ID_1"; // Google Play
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				achieve = "half_million"; // Game Center
			}

			// A progress of 100.0 marks the achievement complete, and the callback only logs the
			// result.
			Social.ReportProgress (achieve, 100.0, (bool success) => {
				if (success) {
					Debug.Log ("Success");
				} else {
					Debug.Log ("Failed");
				}
			});
		}

		if (getScore.points > 1000000 && Social.localUser.authenticated) {

			string achieve = string.Empty;
			if (Application.platform == RuntimePlatform.Android) {
				achieve = "GOOGLE_PLAY_ACHIEVEMENT_ID_2"; // Google Play
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				achieve = "marigold"; // Game Center
			}

			Social.ReportProgress (achieve, 100.0, (bool success) => {
				if (success) {
					Debug.Log ("Success");
				} else {
					Debug.Log ("Failed");
				}
			});
		}

		if (getScore.points > 5000000 && Social.localUser.authenticated) {

			string achieve = string.Empty;
			if (Application.platform == RuntimePlatform.Android) {
				achieve = "GOOGLE_PLAY_ACHIEVEMENT_ID_3"; // Google Play
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				achieve = "how_much"; // Game Center
			}

			Social.ReportProgress (achieve, 100.0, (bool success) => {
				if (success) {
					Debug.Log ("Success");
				} else {
					Debug.Log ("Failed");
				}
			});
		}

	}
}
