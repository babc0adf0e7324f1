/*
 * Runs a boss fight: the boss rolls in from startPosition to assignedPosition, then repeats a
 * hide, attack and unhide cycle until projectile hits drain its health, after which it flees,
 * restores and rewards the player and destroys itself. BossCycle picks attacks and starts
 * BossAttack coroutines, which dispatch to Attack1 through Attack4 by name and wait on the shared
 * volleyRunning, bossAltAttack and droneExists flags that those attacks clear. The static hidden
 * flag gates damage, and each hit restarts BossCycle so the boss hides again. Coroutines are
 * started and stopped by string name, so renaming any of them breaks the dispatch.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class BossLevel1Script : MonoBehaviour {
	public Sprite bar1;
	public Sprite bar2;
	public Sprite bar3;
	public Sprite bar4;
	public Sprite bar5;
	public Sprite bar6;
	public Sprite barEmpty;
	public Sprite barTransition;
	public GameObject projectile;
	public GameObject rocket;
	public GameObject barrel;
	public GameObject missiles;
	public GameObject flashExplosion;
	public Vector2 assignedPosition;
	public Vector2 startPosition;
	public Vector2 projectileLaunch;
	/// <summary>
	/// Static, so it is shared by every instance; OnTriggerEnter2D ignores projectiles while it is
	/// true.
	/// </summary>
	public static bool hidden;
	public float attackAngle;
	public float attackSpeedMax;
	public float attackSpeedMin;
	public float health;
	public float unhideTime;
	public float headShow;
	public float shotDelay;
	public float reloadDelay;
	public float attackCharge;
	public bool hit;
	public bool vehicleAttack;
	public bool droneExists;
	public int rounds;
	static ArcherController player;
	/// <summary>
	/// The first boss to wake claims this, and Death clears it so the next boss can claim it.
	/// </summary>
	static BossLevel1Script instance;
	showBonusPoints ui;
	bool dead;
	bool bossAltAttack;
	bool bossCurrentAttack;
	bool attacking;
	bool volleyRunning;
	int bossPoints;
	int bossNum;
	/// <summary>
	/// Number of attacks BossCycle launches during each hidden phase.
	/// </summary>
	public int simAttacks;
	int attack;
	int attacksLeft;
	AudioSource explode;
	AudioSource fire;
	AudioSource hurt;
	setCameraSize shake;
	Animator anim;
	Animator mnAnim;
	Animator warning;
	SpriteRenderer rend;
	SpriteRenderer reticle;
	SpriteRenderer healthBar;
	// Use this for initialization
	void Awake () {
		// The first instance to wake becomes the singleton, and any later duplicate destroys its
		// own object.
		if (instance == null) {
			
			instance = this;
		}
		else if (instance != null) {
			Destroy (gameObject);
		}
		droneExists = false;
		player = ArcherController.instance;
		ui = FindObjectOfType<showBonusPoints> ();
		mnAnim = GameObject.Find ("Menu").GetComponent<Animator> ();
		warning = GameObject.Find ("Warning").GetComponent<Animator> ();
		rend = GetComponent<SpriteRenderer> ();
		reticle = gameObject.transform.FindChild ("Retical").GetComponent<SpriteRenderer> ();
		player.running = false;
		explode = AudioController.explosion;
		fire = AudioController.fire;
		hurt = AudioController.bossHurt;
		attack = 1;
		attacking = false;
		healthBar = gameObject.transform.FindChild ("BossHealthBar").GetComponent<SpriteRenderer> ();
		bossNum = player.currentBossLevel;
		// Reward grows with the square of the boss number, e.g. boss 2 gives 2500 * 4 = 10000 and
		// boss 5 gives 62500.
		bossPoints = 2500 * (bossNum * bossNum);
		bossAltAttack = false;
			// Matches the bar to the starting health; any value outside 1 to 6 leaves the current
			// sprite in place.
			if (health == 6)
				healthBar.sprite = bar6;
			else if (health == 5)
				healthBar.sprite = bar5;
			else if (health == 4)
				healthBar.sprite = bar4;
			else if (health == 3)
				healthBar.sprite = bar3;
			else if (health == 2)
				healthBar.sprite = bar2;
			else if (health == 1)
				healthBar.sprite = bar1;
	}
	void Start() {
		// Set before RollIn starts, so projectiles do nothing during the entrance.
		hidden = true;
		transform.position = startPosition;
		anim = GetComponent<Animator> ();
		StartCoroutine ("RollIn");
	}
	void OnTriggerEnter2D (Collider2D bossColl) {
		// The hit flag stays set until Blink ends, which gives about 1.5 s without damage after
		// each hit.
		if (bossColl.tag == "Projectile" && !hit && !hidden) {
			// Restarting by name cuts the exposed phase short, so the boss hides and begins a new
			// round of attacks right after being hit.
			StopCoroutine ("BossCycle");
			StartCoroutine ("BossCycle");
			hit = true;
			if (!player.muted)
				hurt.Play ();
			StartCoroutine ("Blink");
			health--;
			// At 3 the bar is not swapped directly; HealthBlink flashes it and then settles on
			// bar3.
			if (health == 5)
				healthBar.sprite = bar5;
			else if (health == 4)
				healthBar.sprite = bar4;
			else if (health == 3)
				StartCoroutine ("HealthBlink");
			else if (health == 2)
				healthBar.sprite = bar2;
			else if (health == 1)
				healthBar.sprite = bar1;
			// The dead flag makes sure Death is started only once.
			if (health == 0 && !dead) {
				dead = true;
				StartCoroutine ("Death");
			}
		}
	}
	IEnumerator RollIn() {
		// The player cannot fire or jump during the entrance; trajAdj goes back to 0.6 in Death.
		player.trajAdj = 0;
		player.canFire = false;
		player.canJump = false;
		player.knocked = false;
		StartCoroutine ("WarningSign");
		anim.Play ("roll_in");
		// Moves left at 3 units per second, and takes at least one step even if the boss already
		// starts past assignedPosition.
		do {
			transform.position = new Vector2(transform.position.x - 3 * Time.deltaTime, transform.position.y);
			yield return new WaitForEndOfFrame ();
		} while (transform.position.x > assignedPosition.x);
		anim.Play ("idle");
		hidden = false;
		StartCoroutine ("BossCycle");
		// Fire and jump return one frame after the boss becomes hittable.
		yield return new WaitForEndOfFrame ();
		player.canFire = true;
		player.canJump = true;
	}
	IEnumerator WarningSign() {
		warning.enabled = true;
		warning.Play ("WarningAlert");
		yield return new WaitForSeconds (1.5f);
		warning.enabled = false;
	}
	/// <summary>
	/// Three off and on pairs of 0.25 s each make 1.5 s, and clearing hit at the end allows damage
	/// again.
	/// </summary>
	IEnumerator Blink () {
		StartCoroutine (setCameraSize.Shake (0.05f, 0.05f, 1));
		rend.enabled = false;
		yield return new WaitForSeconds (.25f);
		rend.enabled = true;
		yield return new WaitForSeconds (.25f);
		rend.enabled = false;
		yield return new WaitForSeconds (.25f);
		rend.enabled = true;
		yield return new WaitForSeconds (.25f);
		rend.enabled = false;
		yield return new WaitForSeconds (.25f);
		rend.enabled = true;
		yield return new WaitForSeconds (.25f);
		hit = false;
	}
	/// <summary>
	/// Swaps between transition and empty sprites seven times at 0.1 s each, then shows bar3.
	/// </summary>
	IEnumerator HealthBlink () {
		healthBar.sprite = barTransition;
		yield return new WaitForSeconds (.1f);
		healthBar.sprite = barEmpty;
		yield return new WaitForSeconds (.1f);
		healthBar.sprite = barTransition;
		yield return new WaitForSeconds (.1f);
		healthBar.sprite = barEmpty;
		yield return new WaitForSeconds (.1f);
		healthBar.sprite = barTransition;
		yield return new WaitForSeconds (.1f);
		healthBar.sprite = barEmpty;
		yield return new WaitForSeconds (.1f);
		healthBar.sprite = barTransition;
		yield return new WaitForSeconds (.1f);
		healthBar.sprite = bar3;
	}
	IEnumerator BossCycle () {
		attacksLeft = simAttacks;
			anim.Play ("hide");
			hidden = true;
			reticle.color = new Color (1f, 1f, 1f, 0f);
			yield return new WaitForSeconds (.5f);
			// The integer Random.Range excludes its upper bound, so the first attack is 1 to 4;
			// later attacks follow in order and wrap from 4 to 1, e.g. a start of 3 with
			// simAttacks 3 gives 3, 4, 1.
			attack = Random.Range (1, 5);
			while (attacksLeft > 0) {
				attacking = true;
				StartCoroutine ("BossAttack", attack);
				attacksLeft--;
				if (attack != 4)
					attack = attack + 1;
				else
					attack = 1;
				yield return new WaitForSeconds (.75f);
			} 
			// Stays hidden until a BossAttack clears attacking.
			while (attacking) {
				yield return 0;
			}
			anim.Play ("unhide");
			yield return new WaitForSeconds (headShow);
			reticle.color = new Color (1f, 1f, 1f, 1f);
		hidden = false;
		// Exposure time shrinks as difficulty rises, e.g. unhideTime 3 at difficulty 2 gives 1 s.
		yield return new WaitForSeconds (unhideTime / (PersistentData.instance.difficulty + 1));
		// Restarts by name so that StopCoroutine("BossCycle") in the hit handler can reach it.
		StartCoroutine("BossCycle");
	}
	/// <summary>
	/// Picks the number of volleys and the trailing delay, runs the attack, then decides whether to
	/// end the cycle.
	/// </summary>
	IEnumerator BossAttack(int attackNum) {
		int volley;
		float vehicleAttackDelay;
		if (attackNum == 1 && vehicleAttack) {
			volley = 1;
			vehicleAttackDelay = 2.5f;
		}
		else if (bossNum == 5 || bossNum == 10 || bossNum == 15 ||bossNum == 20) {
			volley = 1;
			vehicleAttackDelay = 2f;
		}
		else {
			volley = 2;
			vehicleAttackDelay = 2f;
		}
		// Missiles always come as a single volley.
		if (attackNum == 4) {
			volley = 1;
			yield return 0;
		}
		// Waits on volleyRunning, which the Attack coroutine or BossAttack5 clears when its shots
		// are done.
		if (attackNum != 2) {
			bossCurrentAttack = true;
			volleyRunning = true;
			StartCoroutine ("Attack" + attackNum);
			while (volleyRunning) {
				yield return 0;
			}
			// Fires a second volley after reloadDelay.
			if (volley == 2) {
				volleyRunning = true;
				yield return new WaitForSeconds (reloadDelay);
				StartCoroutine ("Attack" + attackNum);
				while (volleyRunning) {
					yield return 0;
				}	
			}
			bossCurrentAttack = false;
		yield return new WaitForSeconds (vehicleAttackDelay);
			yield return 0;
		}
		else {
			// The drone is not waited on here; droneExists holds the final wait below until it is
			// cleared.
			StartCoroutine ("Attack" + attackNum);
			droneExists = true;
			yield return 0;
		}
		// Waits out the dive attack, which clears bossAltAttack when it lands.
		while (bossAltAttack) {
			yield return 0;
		}
		// Only a BossAttack that gets here after BossCycle has launched every attack goes on to
		// wait for the drone and clear attacking; the others end here.
		if (attacksLeft > 0) {
			yield break;
		}
		while (droneExists) {
			yield return 0;
		}
		attacking = false;
	}
	IEnumerator Attack1 () {
		if (bossNum == 5 || bossNum == 10 || bossNum == 15 ||bossNum == 20) {
			bossAltAttack = true;
			StartCoroutine ("BossAttack5");
		} else {
			if (!vehicleAttack) {
				// Picks a value between the two limits, and all rounds in this volley use that
				// same speed.
				float attackSpeed = Random.Range (attackSpeedMax, attackSpeedMin);
				float attackRounds = rounds;
				while (attackRounds > 0) {
					anim.Play ("attack");
					if (attackCharge > 0)
						AudioController.droneCharge.Play ();
					yield return new WaitForSeconds (attackCharge);
					// projectileLaunch is used here as a fixed world position, while Fire adds it
					// to the boss position.
					var bullet = Instantiate (projectile, projectileLaunch, Quaternion.identity);
					bullet.GetComponent<Rigidbody2D> ().velocity = new Vector2 (attackSpeed, attackAngle);
					if (attackCharge > 0)
						AudioController.droneFire.Play ();
					AudioController.bossAttack.Play ();
					yield return new WaitForSeconds (shotDelay);
					attackRounds--;
				}
			} else {
				// Vehicle ram: drives left at 8 units per second to x = -4, jumps back to
				// startPosition and drives in again to assignedPosition.
				anim.Play ("vehicle_attack");
				while (transform.position.x > -4f) {
					transform.position = new Vector2(transform.position.x - 8 * Time.deltaTime, transform.position.y);
					yield return 0;
				}
				transform.position = startPosition;
				while (transform.position.x > assignedPosition.x) {
					transform.position = new Vector2(transform.position.x - 8 * Time.deltaTime, transform.position.y);
					yield return 0;
				}
				transform.position = assignedPosition;
				anim.Play ("hide_idle");
				yield return new WaitForSeconds (.25f);
			}
			// Both regular branches release the volley here; on the dive path BossAttack5 releases
			// it instead.
			volleyRunning = false;
		}
	}
	IEnumerator Attack2 () {
		anim.Play ("exclamation");
		AudioController.bossAlert.Play ();
		droneExists = true;
		// The rocket is the drone, and droneExists holds the cycle until it is cleared.
		Instantiate (rocket, new Vector2 (21, 5.5f), Quaternion.identity);
		AudioController.bossAttack.Play ();
		yield return 0;
		bossCurrentAttack = false;
		bossAltAttack = false;
	}
	IEnumerator Attack3 () {
		AudioController.bossAttack.Play ();
		// The barrel spawns at a random height from 4 to 5.5 and moves left at 8 units per second.
		var bullet = Instantiate (barrel, new Vector2 (21, Random.Range(4, 5.5f)), Quaternion.identity);
		bullet.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-8, 0);
		volleyRunning = false;
		yield return 0;
	}
	IEnumerator Attack4 () {
		anim.Play ("exclamation");
		AudioController.bossAlert.Play ();
		Instantiate (missiles, new Vector2 (21, 1.2f), Quaternion.identity);
		volleyRunning = false;
		yield return 0;
	}
	IEnumerator BossAttack5() {
		// The first burst of fire stops at this random height, the boss drops 1.5 units without
		// firing, then it fires again down to assignedPosition.
		float height = Random.Range (3.75f, 4.75f);
		while (transform.position.y < 7) {
			transform.position = new Vector2(transform.position.x, transform.position.y + 7 * Time.deltaTime);
			yield return 0;
		}
		anim.Play ("attack");
		StartCoroutine ("Fire");
		// Worked example: with height 4.25, falling from 7 at 3 units per second takes about 0.92
		// s, which gives roughly 18 shots at 0.05 s spacing.
		while (transform.position.y > height) {
			transform.position = new Vector2(transform.position.x, transform.position.y - 3 * Time.deltaTime);
			yield return 0;
		}
		// This stop works because Fire was started by name.
		StopCoroutine ("Fire");
		anim.Play ("hide_idle");
		while (transform.position.y > height - 1.5f) {
			transform.position = new Vector2(transform.position.x, transform.position.y - 3 * Time.deltaTime);
			yield return 0;
		}
		anim.Play ("attack");
		StartCoroutine ("Fire");
		while (transform.position.y > assignedPosition.y) {
			transform.position = new Vector2(transform.position.x, transform.position.y - 3 * Time.deltaTime);
			yield return 0;
		}
		StopCoroutine ("Fire");
		anim.Play ("hide_idle");
		transform.position = assignedPosition;
		yield return new WaitForSeconds (.5f);
		volleyRunning = false;
		bossAltAttack = false;
	}
	IEnumerator Fire() {
		// Keeps firing every 0.05 s for as long as the dive is marked active, spawning each shot
		// offset from the boss's current position.
		while (bossAltAttack) {
			AudioController.bossAttack.Play ();
			Instantiate (projectile, new Vector2(transform.position.x + projectileLaunch.x, transform.position.y + projectileLaunch.y), Quaternion.identity);
			yield return new WaitForSeconds (.05f);
		}
	}
	IEnumerator Death() {	
		// Frees the singleton slot for the next boss.
		instance = null;
		transform.position = new Vector2 (transform.position.x, transform.position.y);
		healthBar.enabled = false;
		// Stops the cycle, the attacks and the blink so nothing keeps running while the boss
		// leaves.
		StopCoroutine ("BossCycle");
		StopCoroutine ("BossAttack");
		StopCoroutine ("Attack1");
		StopCoroutine ("Attack2");
		StopCoroutine ("Attack3");
		StopCoroutine ("Attack4");
		StopCoroutine ("Blink");
		player.bossSong.Stop ();
		rend.enabled = false;
		player.canFire = false;
		player.canJump = false;
		anim.Play ("run_away");
		AudioController.explosion.Play ();
		StartCoroutine (setCameraSize.Shake (.2f, .2f, 2));
		Instantiate (flashExplosion, new Vector2 (transform.position.x, transform.position.y + 1), Quaternion.identity);
		player.songAlive.UnPause ();
		rend.enabled = true;
		yield return new WaitForSeconds (.4f);
		// Moves on to the next area 0.4 s into the death sequence, while the boss drives right at
		// 6 units per second.
		ArcherController.NextArea ();
		do {
			transform.position = new Vector2(transform.position.x + 6 * Time.deltaTime, transform.position.y);
			yield return new WaitForEndOfFrame ();
		} while (transform.position.x < startPosition.x);
		yield return new WaitForEndOfFrame ();
		yield return new WaitForSeconds (.2f);
		// Player state is restored and the level is advanced only if the player survived.
		if (!player.dead) {
			player.running = true;
			player.canFire = true;
			player.canJump = true;
			player.health = 3;
			player.ChangeHealth (3);
			player.trajAdj = .6f;
			// Saves only when this boss level is higher than the best one stored.
			if (player.currentBossLevel > PersistentData.instance.bossLvlReached)
			{
				PersistentData.instance.bossLvlReached = player.currentBossLevel;
				PersistentData.instance.SaveGameData (PersistentData.instance.difficulty);
			}
			player.currentBossLevel++;
		}
		// When the local user is signed in, reports the achievement at 100 using a
		// platform-specific ID.
		if(Social.localUser.authenticated){
			string achievementID = string.Empty;
			if (Application.platform == RuntimePlatform.Android)
				achievementID = "ACHIEVEMENT_ID_PLACEHOLDER";
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
				achievementID = "boss_battle";
			Social.ReportProgress(achievementID , 100, (bool success) => {
				// handle success or failure
				if (success) {
					Debug.Log("Success");
				}
				else {
					Debug.Log("Failed");
				}
			});
		}
		ui.NonBullseyePop (bossPoints);
		player.getScore.points += bossPoints;
		mnAnim.Play ("bns_pnts");
		// With bossExists false, MineScript no longer removes mines.
		player.bossExists = false;
		Destroy (gameObject);
	}
}
