using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {

	public float points;
	public float scorePerSec = 5.0f;
	float diff;
	ArcherController player;
	PauseGame paused;
	public bool pointsMult;
	public bool night;
	public bool snow;
	public int bonusMultiplier = 1;
	public float cycle;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player").GetComponent<ArcherController>();
		paused = GameObject.Find ("UIManager").GetComponent<PauseGame>();
		// Difficulty 0 gives diff 1, so points per second is half the base rate.
		diff = PersistentData.instance.difficulty + 1;
			
	}
	
	// Update is called once per frame
	void Update () {
		//When in warp speed, add bonus points per second. Else, regular score per second.
		if (PowerUpController.warpSpeed == false) {
			scorePerSec = 500;
		} else {
			scorePerSec = 10000;
		}

		//Apply score based off time survived. Increase total depending on the difficulty. Time.deltaTime is used to make framerate the same on every device.
		if (player.running == true && paused.paused == false) {
			// At difficulty 0 and normal speed: (1/2) × 500 = 250 points per second; warp gives
			// 5,000.
			points += ((diff / 2) * (scorePerSec) * Time.deltaTime);
		} 

		// Day and night take turns with the game's time, a minute each; the snow area has its haze.
		cycle += Time.deltaTime;
		night = (int)(cycle / 60f) % 2 == 1;
		snow = ArcherController.currentArea == 2;
			

	}
}
