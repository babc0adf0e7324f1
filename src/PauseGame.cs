using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using static RealTimeScript;
using UnityEngine.UI;

//Controls all events that pertain to pausing the game.
public class PauseGame : MonoBehaviour {

	public static PauseGame instance = null;
	Score score;
	public GameObject psMenuPlayer;
	public GameObject textBubble;
	GameObject countdown;
	Image close;
	Image pause;
	Animator settingMenu;
	Animator menuBanner;
	Animator retryBanner;
	Animator mnAnim;
	SpriteRenderer blScreen;
	Image heart1;
	Image heart2;
	Image heart3;
	int difficulty;
	public int pJarCount;
	private bool showAds = false;
	public bool paused;
	private bool popped;
	private Texture2D highScoreImage;
	private Text endGameText;
	private EndGameText txtBub;
	private bool tablet;

	void Awake()
	{
		// Scene colours are applied before anything else reads or shows them.
		SetColor[] colors = FindObjectsOfType<SetColor> ();
		foreach (SetColor setCurrColor in colors) {
			setCurrColor.ChangeColor ();
		}
		// Only the first PauseGame is kept; any later copy destroys itself.
		if (instance == null)
			instance = this;
		else
			Destroy (gameObject);
		pause = GameObject.Find ("Pause").transform.FindChild ("Image").GetComponent<Image> ();
		countdown = GameObject.Find ("Countdown");
		difficulty = PersistentData.instance.difficulty;
			close = GameObject.Find ("Close").GetComponent<Image>();
		settingMenu = GameObject.Find ("SettingsMenu").GetComponent<Animator> ();
		menuBanner = GameObject.Find ("MenuBtn").GetComponent<Animator> ();
		retryBanner = GameObject.Find ("RetryBtn").GetComponent<Animator> ();
		score = GameObject.Find ("Score").GetComponent<Score> ();
		mnAnim = GameObject.Find ("Menu").GetComponent<Animator> ();
		heart1 = GameObject.Find ("Heart1").GetComponent<Image> ();
		heart2 = GameObject.Find ("Heart2").GetComponent<Image> ();
		heart3 = GameObject.Find ("Heart3").GetComponent<Image> ();
		txtBub = GameObject.Find ("TxtBubTxt").GetComponent<EndGameText>();
		blScreen = GameObject.Find ("EffectScreen").GetComponent<SpriteRenderer> ();


		// Started before pJarCount is read, but the coroutine only runs until its first yield, so
		// the order has no effect on the count.
		StartCoroutine ("StartGame");
		pJarCount = PersistentData.instance.diaCount;
		tablet = PersistentData.instance.tablet;
	}

	//When the app is paused (home button or turning off the phone), auto-pause the game.
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus == true) {
			// paused is forced false so GameToPause always opens the menu and never resumes when
			// the app is backgrounded.
			paused = false;
			GameToPause ();
		}
	}

	//Handles animations for the menu.
	public void GameToPause () {
		AudioController.selection.Play ();
		// Dead players get nothing here; the death menu has its own flow.
		if (paused==false && ArcherController.instance.dead==false) {
			pause.raycastTarget = false;
			mnAnim.enabled = true;
			// The opposite coroutine is stopped first so enter and exit cannot run at once.
			StopCoroutine ("MenuExit");
			StartCoroutine ("MenuEnter");
		} else if (paused==true && ArcherController.instance.dead==false) {
			StopCoroutine ("MenuEnter");
			StartCoroutine ("MenuExit");
		}
	}

	//Loads the menu screen.
	public void MainMenu () {
		// Warp speed and timeScale are static, so they are reset before the scene changes.
		PowerUpController.warpSpeed = false;
		Time.timeScale = 1;
		AudioController.selection.Play ();
		HighScore1.UpdateScore ();
		PersistentData.instance.infiniteAmmo = false;
		ArcherController.instance.songAlive.Stop();
		ArcherController.instance.bossSong.Stop();
		AudioController.song5.Stop();
		menuBanner.enabled = true;
		// Diamonds are copied back and saved before loading, or what was spent or earned would be
		// lost.
		PersistentData.instance.diaCount = pJarCount;
		PersistentData.instance.SaveGameData (difficulty);
		LoadingScreenManager.LoadScene (1);
	}

	public void Retry () {
		//Get the level you are starting from from settings. Check if you have enough pickup currency to start at the level selected.
		if (pJarCount >= PersistentData.instance.bossLvlSelect * 100) {
			//Retry the whole game.
			PowerUpController.warpSpeed = false;
			HighScore1.UpdateScore ();
			PersistentData.instance.infiniteAmmo = false;
			Time.timeScale = 1;
			AudioController.selection.Play ();
			ArcherController.instance.songAlive.Stop ();
			ArcherController.instance.bossSong.Stop ();
			AudioController.song5.Stop ();
			retryBanner.enabled = true;
			//Decrease currency by amount used.
			pJarCount -= (PersistentData.instance.bossLvlSelect * 100);
			//Save and load game at new level.
			PersistentData.instance.diaCount = pJarCount;
			PersistentData.instance.SaveGameData (difficulty);
			// Loaded directly, not through the loading screen that MainMenu uses.
			SceneManager.LoadScene (2);
		} else { //If you don't have enough, show the popup.
			PopUpManager.instance.NewInterPopUp ("Not enough diamonds!", 
				string.Format ("You don't have enough diamonds to start at boss level {0}, you need {1}. " +
				"Would you like to watch an ad to get more diamonds?", PersistentData.instance.bossLvlSelect, 
					PersistentData.instance.bossLvlSelect * 100), OnWatchAdResponse);
		}
	}

	//What to do after a user sees the ad.
	private void OnWatchAdResponse(bool ans)
	{
		//Get the show ads object to use in the function.
		ShowAds adToShow = FindObjectOfType<ShowAds> ();

		Canvas Gameover = GameObject.Find ("Menu").GetComponent<Canvas>();
		// Time is restarted for both answers because the pause menu may have stopped it.
		if (ans) {//If the user chooses to watch the ad, show it.
				adToShow.ShowRewardedAd();
			Gameover.enabled = true;
			Time.timeScale = 1;
		}
		else {
			Gameover.enabled = true;
			MainMenu ();
		}
	}

		

	public void UpdatePJarCount() {
		// Pulls the stored count back, for example after an ad reward changes it.
		pJarCount = PersistentData.instance.diaCount;
	}

	//Change health graphics. Is also used in ArcherController code, but only at the beginning.
	//It works off which bools are true from right to left.
	public void ChangeHealth(bool x, bool y, bool z) {
		heart1.enabled = x;
		heart2.enabled = y;
		heart3.enabled = z;
	}

	IEnumerator StartGame() {
		blScreen.color = new Color (blScreen.color.r, blScreen.color.g, blScreen.color.b, 1);
		blScreen.sortingLayerName = "Blackscreen";
		blScreen.enabled = true;
		float i = 1.0f;
		// Fades from black in about 0.2 s, as 5 per second takes alpha from 1 to 0.
		while (i > 0f) {
			i -= 5f * Time.deltaTime;
			blScreen.color = new Color(blScreen.color.r, blScreen.color.g, blScreen.color.b, i);
			yield return null;
		}
		blScreen.color = new Color(blScreen.color.r, blScreen.color.g, blScreen.color.b, 0);
		mnAnim.enabled = true;
		HighScore1.addCount = true;
		// The effect screen goes back to its normal layer, so it can be reused for other effects.
		blScreen.sortingLayerName = "Greenscreen";
		blScreen.enabled = false;
		yield return 0;

	}

	//Menu open states. Fades in a black screen and plays animations.
	IEnumerator MenuEnter() {
			paused = true;
			txtBub.GetPauseText ();
			// Time stops, so the waits below must use real time.
			Time.timeScale = 0f;
			mnAnim.Play ("mn_exit");
			settingMenu.Play ("show_menu");
			blScreen.color = new Color (blScreen.color.r, blScreen.color.g, blScreen.color.b, 0.75f);
			blScreen.sortingLayerName = "Blackscreen";
			blScreen.enabled = true;
			// Scaled waits would never finish at timeScale 0, so real time is used.
			yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (.1f));
			settingMenu.enabled = true;

	}
	//When using the pause button all over the place.
	IEnumerator MenuExit() {
		// Stays frozen through the three-second countdown so play resumes only at its end.
		Time.timeScale = 0f;
		settingMenu.Play ("hide_menu");
		mnAnim.Play ("mn_enter");
		yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (.1f));
		blScreen.enabled = false;
		blScreen.sortingLayerName = "Greenscreen";
		countdown.GetComponent<SpriteRenderer> ().enabled = true;
		countdown.GetComponent<Animator> ().enabled = true;
		countdown.GetComponent<Animator> ().Play ("Countdown");
		// Three one-second real-time steps follow, with a sound on the first two, to match the
		// Countdown animation.
		yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (1f));
		AudioController.selection.Play();
		yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (1f));
		AudioController.selection.Play ();
		yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (1f));
		countdown.GetComponent<SpriteRenderer> ().enabled = false;
		Time.timeScale = 1;
		paused = false;
		pause.raycastTarget = true;
		close.enabled = true;
		// During a boss fight running is left alone; other code manages it.
		if (ArcherController.instance.bossExists == false) {
			ArcherController.instance.running = true;
		}

	}

	//When death triggers this menu, play these animations. For the first actual card.
	public IEnumerator OnDeathMenu() {
		close.enabled = false;
		mnAnim.enabled = true;
		// These waits use scaled time, so they stall if timeScale is 0.
		yield return new WaitForSeconds(0.2f);
		blScreen.color = new Color(blScreen.color.r, blScreen.color.g, blScreen.color.b, 0.75f);

		blScreen.sortingLayerName = "Blackscreen";
		blScreen.enabled = true;
		mnAnim.Play ("mn_exit");
		settingMenu.Play ("show_menu");
		yield return new WaitForSeconds(1.0f);
	}

	//Used when player revives.
	public IEnumerator Revival() {
		blScreen.enabled = false;
		popped = false;
		// Revival goes through the same countdown as a normal resume.
		StartCoroutine ("MenuExit");
		yield return 0;
	}
}
