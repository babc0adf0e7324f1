/*
 * Runs the tutorial archer: touch aiming and firing, slow motion on a limited budget, a dotted
 * shot preview, and jumps from a button or the GUI. A touch that begins on the projectile-circle
 * layer claims aiming for that finger; dragging sets a clamped launch vector, and releasing fires
 * it, after which a short cooldown blocks the next shot. While aiming, TimeSlow drains freezeTime
 * and fades in a green overlay and lower music pitch, and TimeUp refills the budget and fades both
 * back. Jumps use an open-and-close window, limited by jumpCount to one per ground contact.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutorialArcherController : MonoBehaviour {

	public static bool canFire = true;
	private Camera mainCamera;
	private Collider2D coll;
	private Touch t;
	private Animator anim;
	private AudioSource bowFire;
	private AudioSource jumpSound;
	private AudioSource hurtSound;
	private AudioSource deathSound;
	private AudioSource pJarSound;

    public static AudioSource[] aSource;

    private Vector3 sp;
    private Vector3 ep;
    private Vector3 ap;

    public SpriteRenderer archerSprite;
	public LayerMask whatIsGround;
	public LayerMask projectileCircleLayer;
    private Slider healthRegen;
	private GameObject[] trajectoryPoints;
    private GameObject arrow;
	public GameObject projectile;
	public GameObject trajectoryPathPrefab;
	/// <summary>
	/// Static, so it is shared by all instances and not reset by Awake. Blinking subtracts one, and
	/// HealthRegen adds one up to 3.
	/// </summary>
	public static float health = 3f;
	/// <summary>
	/// The slow-motion budget, on a 0 to 30 scale. TimeSlow drains it and TimeUp refills it, and a
	/// new aim slows time only while it is above 10.
	/// </summary>
	public static float freezeTime = 30f;
	public GameObject greenScreen;

    private bool grounded;
    public static bool running;
	private bool knocked;
    private bool countDown;

    public bool muted;
	public float jumpHeight;
	public int numOfTrajectoryPoints;
	public float projectileOffsetX;
	public float projectileOffsetY;
	public float arrowRotation;
	public bool noHit;
    public static bool canJump;
    private static bool aiming;
    /// <summary>
    /// Id of the finger that owns the current aim. 20 serves as the no-aiming-finger value and is
    /// restored after each release.
    /// </summary>
    int fingerNum = 20;
	public float trajAdj;
	/// <summary>
	/// Copied from PersistentData in Awake, so any inspector value is replaced.
	/// </summary>
	public float sens;
	private string character;
	public Transform groundCheck;
	public float groundRadius;
    /// <summary>
    /// Sets the step delays in TimeSlow and TimeUp.
    /// </summary>
    public float totalTime = 30f;
    bool inAir;

    public static bool jumping;
	int jumpCount;
    public static bool jButDown;
    public GameObject dustCloud;
    public GameObject dCloudSpawn;

    private Rigidbody2D body;

    void Awake() {
        // These flags are static, so they are cleared on each load of this controller.
        canFire = false;
        canJump = false;
        running = false;

		//Locate objects
        greenScreen = GameObject.Find("GreenScreen");
        mainCamera = GameObject.Find("PlayerCamera").GetComponent<Camera>();
        coll = GameObject.Find("ProjectileCircle").GetComponent<Collider2D>();
        // The dot count is fixed here, so numOfTrajectoryPoints must be set before Awake. The dots
        // are made once, hidden, and moved each frame instead of being created per shot.
        trajectoryPoints = new GameObject[numOfTrajectoryPoints];

        //////////This is the creation of the arrow trail
		for (int i = 0; i < numOfTrajectoryPoints; ++i) {
			GameObject dot = Instantiate(trajectoryPathPrefab);
			dot.GetComponent<Renderer>().enabled = false;
			trajectoryPoints[i] = dot;
		}

        sens = PersistentData.sens;
        bowFire = AudioController.arrowFire;

        character = PersistentData.character;
		anim = GetComponent<Animator>();
		//Load prefab from Resources Folder
		anim.runtimeAnimatorController = Resources.Load(string.Format("{0}", character)) as RuntimeAnimatorController;

		archerSprite = GetComponent<SpriteRenderer>();
		trajAdj = 0.25f;
        body = gameObject.GetComponent<Rigidbody2D>();
        StartCoroutine(BeginGame());
    }

    //Moves through possible touches on the phone screen
// Update is called once per frame
    void Update() {
        //Controls firing the arrow. Must be near player character, and projectileCircle overlaps arrow start area
		if (running == true && canFire == true) {
			foreach (Touch touch in Input.touches) {
                if (touch.phase == TouchPhase.Began) {
					// sp and ep start at the same point, so a tap with no drag leaves knocked
					// false and fires nothing.
					if (Physics2D.OverlapPoint (mainCamera.ScreenToWorldPoint (touch.position), projectileCircleLayer)){
						sp = mainCamera.ScreenToWorldPoint(touch.position);
                        ep = mainCamera.ScreenToWorldPoint(touch.position);
                        fingerNum = touch.fingerId;
                        ShowRetical.Show ();

                        // Slow motion starts only while more than 10 of the 30 budget remains, and
                        // countDown keeps a TimeSlow that is already draining from being
                        // restarted.
                        if (freezeTime > 10f)
                            Time.timeScale = .15f;
                        if (freezeTime > 10f && countDown == false) {
                            StopCoroutine ("TimeUp");
                            StartCoroutine ("TimeSlow");
                        }
                    }
				}
				if (touch.phase == TouchPhase.Moved && touch.fingerId == fingerNum) {
					ep = mainCamera.ScreenToWorldPoint (touch.position);
					coll.enabled = false;
					if (canFire == true) {
						knocked = true;
						if (knocked == true) {
							arrowRotation = Mathf.Atan ((sp.y - ep.y)/(sp.x - ep.x)) * 180f / 3.14f;
                            //ap is the forces the arrow fires away at add up to determine arrow drag.
                            ap.x = (sp.x - ep.x) * sens;
							ap.y = (sp.y - ep.y) * sens;
							// Example with sens 2: a drag of (2, 0.5) gives ap (4, 1). Since 2
							// exceeds 3 / 2 = 1.5, ap.x is clamped to 3, giving a shot velocity of
							// (18, 18). Backward drags are zeroed, so ap stays within 0 to 3
							// across and 0 to 1.5 up.
							if (sp.x - ep.x > (3f / sens)) {
								ap = new Vector2 (3f, ap.y);
							}
							if (sp.y - ep.y > (1.5f/sens)) {
								ap = new Vector2 (ap.x, 1.5f);
							}

							if (sp.x - ep.x < 0f) {
								ap = new Vector2 (0f, ap.y);
							}
							if (sp.y - ep.y < 0f) {
								ap = new Vector2 (ap.x, 0f);
							}
						}
					}
				}
				// Only the finger that began the aim can release it; releasing without a drag, or a
				// touch the system cancels, fires nothing but still clears the slow motion and preview.
				if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && touch.fingerId == fingerNum) {
					if (knocked == true && canFire == true && touch.phase == TouchPhase.Ended) {
						arrow = Instantiate (projectile, new Vector3 (transform.position.x, transform.position.y , 0.0f), Quaternion.identity);
						// Uses the same scaling as the preview, x by 6 and y by 18, so the
						// velocity is at most (18, 27).
						arrow.GetComponent<Rigidbody2D> ().velocity = new Vector2 (ap.x * 6, ap.y * 18);
						bowFire.Play ();
						
						canFire = false;
						// timeScale returns to 1 later in this same block, so the cooldown runs
						// 0.2 seconds of normal time.
						StartCoroutine (Cooldown (0.2f));
					}
					ShowRetical.Hide ();
					coll.enabled = true;

					// TimeUp is stopped before it is started, so only one refill loop runs at a
					// time.
					StopCoroutine ("TimeSlow");
					StopCoroutine ("TimeUp");
					StartCoroutine ("TimeUp");

                    //Clearing the arrow trail
                    for (var i = 0; i < numOfTrajectoryPoints; ++i)
                    {
                        trajectoryPoints[i].GetComponent<Renderer>().enabled = false;
                    }

					Time.timeScale = 1f;
					countDown = false;

					knocked = false;
					fingerNum = 20;
				}
				
			}
		}

		// Touching ground outside a jump window makes the next jump available again.
		if (grounded && !inAir) {
			jumpCount = 0;
		}
        //Jumps, becomes inAir
		if (jumping == true && grounded == true && canJump == true) {
			//Play jump sound
			jumpSound.Play();
            body.velocity = new Vector2(body.velocity.x, jumpHeight);
        }

		if (jumping == true) {
            //Makes the player higher in the air
			if (transform.position.y < 5 && inAir == true) {
                body.velocity = new Vector2(body.velocity.x, jumpHeight);
            }
		}

		if (transform.position.y > 5) {
            inAir = false;
			JumpingFalse();
		}

		// Called every frame while held, but after the first call canJump is false, so the repeats
		// do nothing until the window closes.
		if (Input.GetButton ("Jump") || jButDown) {
			JumpingTrue ();
		}

		// Releasing the button mid-rise closes the window early, which gives a lower jump.
		if (Input.GetButtonUp ("Jump") && inAir) {
			JumpingFalse ();
		}

		//Mouse inputs for when testing in unity
		if (Input.GetButtonDown ("Fire") && canFire) {
			ShowRetical.Show ();
			knocked = true;
            ap = new Vector2(2f, 1f);

			arrow = Instantiate (projectile, new Vector3 (transform.position.x, transform.position.y , 0.0f), Quaternion.identity);
			arrow.GetComponent<Rigidbody2D> ().velocity = new Vector2 (ap.x * 6, ap.y * 18);
			bowFire.Play ();

			canFire = false;
			StopCoroutine ("TimeUp");
			StartCoroutine ("TimeSlow");
			// At a timeScale of 0.15, the 0.2 s cooldown lasts about 1.33 real seconds, unless the
			// button is released and time returns to 1.
			Time.timeScale = .15f;
			StartCoroutine (Cooldown (0.2f));
		}

		if (Input.GetButtonUp ("Fire")) {
			StopCoroutine ("TimeSlow");
			StartCoroutine ("TimeUp");
			ShowRetical.Hide ();
			Time.timeScale = 1f;
		}

        //When holding down the firing button, call the setTrajectoryPoints function, which creates the dotted line to guide the player
        if (knocked == true) {
            setTrajectoryPoints (new Vector2 (transform.position.x, transform.position.y), new Vector2 (ap.x * 6, ap.y * 18));
		}
	}

	IEnumerator SlowMoImage(){
		// Alpha climbs about 4 per real second, so the overlay reaches 0.75 in roughly 0.19 s.
		float alpha = 0f;
		Color tmp = new Color32(255, 255, 255, 0);
        //The rate is divided by Time.timeScale so the green screen brightens and darkens at the same speed while time is slowed
		while (alpha < 0.75f) {
			alpha += 4f * Time.deltaTime / Time.timeScale;
			Debug.Log (alpha);
			tmp.a = alpha;
			greenScreen.GetComponent<SpriteRenderer>().color = tmp;
			yield return 0;
		}
	}

	IEnumerator NormalSpeedImage(){
		// Fades from 0.75 back to 0 at the same rate, in about 0.19 real seconds.
		float alpha = 0.75f;
		Color tmp = new Color(255, 255, 255, 0.75f);
		while (alpha > 0f) {
			alpha -= 4f * Time.deltaTime / Time.timeScale;
			Debug.Log (alpha);
			tmp.a = alpha;
			greenScreen.GetComponent<SpriteRenderer>().color = tmp;
			yield return 0;
		}
	}

	IEnumerator SlowMoSound(){
		float pit = 1f;
		// Pitch drops about 1 per real second, reaching 0.85 in roughly 0.15 s.
		while (pit > .85f) {
			pit -= Time.deltaTime / Time.timeScale;
			Debug.Log (pit);
            TutUIManager.song.pitch = pit;
			yield return 0;
		}
	}

	IEnumerator NormalSpeedSound(){
		float pit = 0.85f;
		while (pit < 1f) {
			pit += Time.deltaTime / Time.timeScale;
			Debug.Log (pit);
            TutUIManager.song.pitch = pit;
            yield return 0;
		}
        // Set to exactly 1 because the last step can overshoot.
        TutUIManager.song.pitch = 1f;
    }

	IEnumerator HealthRegen() {
		float x = 0;
		// Runs only while health is below 3. The slider fills from health to health + 1 over 10
		// seconds of scaled time, for example from 1 to 2, and the point is added to health only
		// at the end, still capped at 3.
		if (health < 3f) {
			while (x < 10) {
				x += Time.deltaTime;
				healthRegen.value = health + x / 10;
				yield return 0;
			}
            if (health < 3f)
            {
                health += 1;
            }
		}
	}

    //Creating the trajectory path for the arrow
	void setTrajectoryPoints(Vector2 pStartPosition, Vector2 pVelocity) {
		// Splits the velocity back into speed and angle, then samples the flight path at 0.1 s
		// steps, one dot per step.
		float distance = Mathf.Sqrt(pVelocity.x * pVelocity.x + pVelocity.y * pVelocity.y);
		float angle = Mathf.Rad2Deg * (Mathf.Atan2(pVelocity.y, pVelocity.x));
		float fTime = 0;

		for (int i = 0; i < numOfTrajectoryPoints; i++)
		{
			// trajAdj adds 0.25 per dot on top of the physics path, stretching the preview
			// forward. With velocity (12, 18) and gravity 9.81, dot 1 at t = 0.1 sits at dx = 1.2
			// + 0.25 = 1.45 and dy = 1.8 - 0.049 ≈ 1.75.
			float dx = distance * Mathf.Cos(angle * Mathf.Deg2Rad) * fTime + trajAdj * i;
			float dy = distance * fTime * Mathf.Sin(angle * Mathf.Deg2Rad) - (Physics2D.gravity.magnitude * fTime * fTime / 2.0f);
			Vector2 pos = new Vector2(pStartPosition.x + dx, pStartPosition.y + dy);
			trajectoryPoints [i].transform.position = pos;
			trajectoryPoints [i].GetComponent<Renderer> ().enabled = true;
			fTime += 0.1f;
		}
	}

	/// <summary>
	/// Clears grounded at once, so a second call before the next FixedUpdate does not launch again.
	/// </summary>
	public void Jump() {
		if (grounded == true) {
			grounded = false;
			//Play jump sound
			jumpSound.Play();
            this.GetComponent<Rigidbody2D>().velocity = new Vector2(this.GetComponent<Rigidbody2D>().velocity.x, jumpHeight);
        }
	}

	void FixedUpdate() {
        //Checks if oval object at bottom of character collides with anything on "Ground", making player "grounded"
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
        anim.SetBool("Grounded", grounded);
        anim.SetBool("Running", running);
	}

	IEnumerator BeginGame() {
		yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Measured in scaled time, so slow motion stretches it.
    /// </summary>
    IEnumerator Cooldown(float cooldownTime) {
		yield return new WaitForSeconds (cooldownTime);
		canFire = true;
	}

    //Time slows and comes back up over a set time. Over the course of each time interval, the green screen re-colors
    //and the sound slows down. "freezeTime" starts at 30 and drops by 0.1 over every iteration of the coroutine.
    IEnumerator TimeSlow() {
		StopCoroutine ("NormalSpeedImage");
		StartCoroutine ("SlowMoImage");

		StopCoroutine ("NormalSpeedSound");
		StartCoroutine ("SlowMoSound");

		// Drains 0.1 per step, with a wait of totalTime / 9000 (30 / 9000 s of scaled time) and at
		// least one frame per step, so the full 30 lasts 300 steps. When the budget runs out, time
		// and the effects return to normal even if the finger is still down.
		while (freezeTime > 0) {
			countDown = true;
			freezeTime -= 0.1f;
			yield return new WaitForSeconds (totalTime / 9000);
		}
		countDown = false;
		Time.timeScale = 1f;
		StopCoroutine ("SlowMoImage");
		StartCoroutine ("NormalSpeedImage");
		StopCoroutine ("SlowMoSound");
		StartCoroutine ("NormalSpeedSound");
	}

	IEnumerator TimeUp() {
		StopCoroutine ("SlowMoImage");
		StartCoroutine ("NormalSpeedImage");	
		StopCoroutine ("SlowMoSound");
		StartCoroutine ("NormalSpeedSound");
		// Refills 0.1 per 30 / 720 s step, so an empty budget takes about 12.5 seconds of normal
		// time to reach 30 again.
		while (freezeTime < 30) {
			freezeTime += 0.1f;
			yield return new WaitForSeconds (totalTime / 720);
		}
	}

	/// <summary>
	/// Costs one health, restarts regeneration from the new value, and flashes the sprite five
	/// times over one second before clearing noHit.
	/// </summary>
	IEnumerator Blinking() {
		--health;
		hurtSound.Play ();
		StartCoroutine (setCameraSize.Shake (0.05f, 0.05f, 1));
		StopCoroutine ("HealthRegen");
		StartCoroutine ("HealthRegen");
		archerSprite.enabled = false;
		yield return new WaitForSeconds (0.1f);
		archerSprite.enabled = true;
		yield return new WaitForSeconds (0.1f);
		archerSprite.enabled = false;
		yield return new WaitForSeconds (0.1f);
		archerSprite.enabled = true;
		yield return new WaitForSeconds (0.1f);
		archerSprite.enabled = false;
		yield return new WaitForSeconds (0.1f);
		archerSprite.enabled = true;
		yield return new WaitForSeconds (0.1f);
		archerSprite.enabled = false;
		yield return new WaitForSeconds (0.1f);
		archerSprite.enabled = true;
		yield return new WaitForSeconds (0.1f);
		archerSprite.enabled = false;
		yield return new WaitForSeconds (0.1f);
		archerSprite.enabled = true;

		noHit = false;
	}

	//Called by GUI jump button
	public void JumpButtonDown(bool down) {
		if (down) {
			jButDown = true;
		} else {
			jButDown = false;
		}
	}

	public void JumpingTrue() {
		// A jump opens only while canJump is set and no jump has been used since the last ground
		// contact. The sound, dust and animation also need the character to be grounded, but the
		// flags are set either way.
		if (canJump == true && jumpCount < 1) {
			if (grounded == true && canJump == true) {
				AudioController.jump.Play ();
				Instantiate (dustCloud, new Vector2 (dCloudSpawn.transform.position.x, 1.9f), Quaternion.identity);
				anim.Play ("Jump1");
			}

			jumping = true;
			inAir = true;
			++jumpCount;
			canJump = false;
		}
	}

	/// <summary>
	/// Restores canJump but not jumpCount, so another jump still waits until Update sees the
	/// character grounded outside a jump.
	/// </summary>
	public void JumpingFalse() {
		if (jumping == true) {
			anim.Play ("Jump3");
			jumping = false;
			canJump = true;
			inAir = false;
		}
	}
}
