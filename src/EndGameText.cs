using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndGameText : MonoBehaviour {

	private Score score;
	private ArcherController player;
	public string phrase;
	bool saying = false;
	private Text quote;
	private PauseGame paused;
	private string[] failTexts = new string[] {"My Grandmother scored higher than you, and she has arthritis.", "My toddler was chewing on the screen and scored higher than you.",
		"What has two hands, two eyes, and can't play Archer Dash?", "It's ok, it probably just didn't read your swipe.",
		"It's Archer DASH, not Archer SMASH.","Maybe you should try the tutorial again.",
		"Lets hope your name doesn't get drawn in the reaping.","Did you fall asleep?",
		"Gaming skills for $0.99, in app purchase.",
		"One more time, the object of the game is to AVOID the spikes.","Congrats, you did it. You succeeded at failing.",
		"Don't throw your phone just because you suck.","You may want to pass the phone off to the next person.",
		"Are we going to fast for you?","Don't worry, your kid will swipe your phone and beat your score soon.","If you uninstall, we won't blame you.",
		"Tip: Adjust your sensitivity in the Game settings Menu.", "Tip: You can set the difficulty in the settings section of the main menu!",
		"Tip: You can control how high you jump by holding down the jump button.", 
	"Tip: You can jump while aiming, with time slowed down!"};

	private string[] victoryTexts = new string[] {"Next stop, Nottingham.", "Nice score, betcha can't beat it.", "Wow, you finally reached my score the first time I played.",
	"It's a good score, but you can do even better than that."};
	private string[] pausedTexts = new string[] {"Need a break already? Weak.", "Thumbs cramping up? Try some finger stretches.",
		"Go take a waterbreak, I can see you sweating.", "I get it, this is exhausting. Your thumbs are used to only moving to change the channel.",
	"While you have it paused, pass the phone to the next person.", "Go do what you need to do. We will still be here, and you'll still be bad."};

	void Start(){
		score = GameObject.Find ("Score").GetComponent<Score> ();
		player = GameObject.Find ("Player").GetComponent<ArcherController> ();
		quote = this.gameObject.GetComponent<Text> ();

	}

	void Update () {
		//Say quote when death is triggered, but only once.
		if (player.dead && !saying) {
				StartCoroutine ("SelectText");
				saying = true;
		}

	}

	//When called, allow it to get texts for pausing the game.
	public void GetPauseText() {
		StartCoroutine ("PausedText");
	}

	IEnumerator SelectText() {
		//Sets the text depending on score at end of round. Failure texts are used below 1,000,000 points,
		//victory texts from there on. It sets it on the 0.1 seconds so it has time to get the score and
		//determine the right phrase.
		if (score.points < 1000000) {
			// The int Random.Range excludes its upper bound, so Length always gives a valid index.
			phrase = failTexts[Random.Range(0, failTexts.Length)];

		}
		if (score.points >= 1000000) {
			phrase = victoryTexts[Random.Range(0, victoryTexts.Length)];

		}

		// The wait uses scaled time, so with timeScale at 0 the text would not be set.
		yield return new WaitForSeconds (.1f);
		quote.text = phrase;
	}

	IEnumerator PausedText() {
		//Sets the text for a paused state from the paused texts.
		phrase = pausedTexts[Random.Range(0, pausedTexts.Length)];
		quote.text = phrase;
		yield return phrase;
	}
}
