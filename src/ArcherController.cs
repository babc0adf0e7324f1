/*
 * Runs the player character as a scene-wide singleton. It reads touch drags and the "Jump" input
 * button to aim and fire projectiles, and draws a dotted preview of the flight path while aiming.
 * Aiming slows the game by draining the freezeTime meter in TimeSlow; TimeUp refills it after each
 * release. The class also handles jumping, hearts, ammo icons, music rotation, boss spawns at
 * score thresholds, death and paid revival, and area recoloring. A tutorial runs as a chain of
 * coroutines that wait on the static flags tutJumpCheck and nextObstacle. Awake must find its
 * scene objects by name before any of this runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ArcherController : MonoBehaviour
{

	/// <summary>
	/// Singleton reference. Awake keeps the first instance and destroys the GameObject of any later
	/// one. The static NextArea reaches the coroutines through this field.
	/// </summary>
	public static ArcherController instance;

	[HideInInspector]
	public bool knocked, running, addCount = true, explosiveArrow, muted, dead, noHit, bossExists, canJump, canFire = true;

	public static ScrollForeground[] backgrounds;
    private showBonusPoints ui;
    private Score bonusPoints;
    public Score getScore;

	public Transform groundCheck;

    [HideInInspector]
    public static GameObject[] colorTexts;

    /// <summary>
    /// Pool of preview dots created in Awake, numOfTrajectoryPoints long. The dots are hidden until
    /// aiming starts, then repositioned every frame by setTrajectoryPoints.
    /// </summary>
    private GameObject[] trajectoryPoints;
    private GameObject[] boss;
    private GameObject arrow, arrow2, arrow3;
    public GameObject projectile, trajectoryPathPrefab, dustCloud, dCloudSpawn;
    private GameObject tArrowIcon;
    private GameObject phone, right, left, jumpCheck, dontJump;

	private Camera mainCamera;
	private Transform projectileCircle;
    private CreateEnemy tutEnemy;
    private Collider2D coll;
	private Slider timeBar;
	private Touch t;
    private Animator anim;
    private Animator mnAnim;

    private AudioSource bowFire, jumpSound, hurtSound, deathSound, pJarSound;
    [HideInInspector]
    public static AudioSource[] aSource;
    public AudioSource songAlive;
    public AudioSource bossSong;
	private AudioSource songDead, song1, song2, song3;
	private AudioSource bossIntro, powerUp;

	/// <summary>
	/// Screen position where the aiming touch began. Together with ep, the current touch position,
	/// it gives the drag vector.
	/// </summary>
	private Vector3 sp;
	private Vector3 ep;
	/// <summary>
	/// Clamped aim vector. Only x and y are used; a launch multiplies them by 6 and 18 to get the
	/// velocity.
	/// </summary>
	private Vector3 ap;
    private Image jumpButton;
	private PauseGame pauseGame;
    private HighScore1 HS1;
	public SpriteRenderer archerSprite;
    private SpriteRenderer darkS;

	public LayerMask whatIsGround;
	public LayerMask projectileCircleLayer;

	private Slider bossMap;
	private Rigidbody2D body;

	private Image arrowCount1, arrowCount2, arrowCount3;

    [HideInInspector]
    private bool grounded, sliding, countDown, firedArrow;
    public bool tablet;
    private bool phoneVisible;

    public bool shieldOn, triArrows, powerUpSound;
    private bool infiniteAmmo, warnOn;
    private bool startWithShield;

    public static bool tutJumpCheck, tutorial, nextObstacle;

    /// <summary>
    /// Slots 1 to 3 mirror the three heart icons, and slot 0 is never read. Four slots let
    /// ChangeHealth clear hearts[i + 1] when health is 2.
    /// </summary>
    private bool[] hearts = new bool[4];

    private int jumpCount;
    private static bool aiming;
    private bool jButDown, jumping, inAir;
    /// <summary>
    /// 20 means that no finger is tracking an aim. Every release path puts it back to 20.
    /// </summary>
    private int fingerNum = 20;
    [HideInInspector]
    public int health = 3, arrowCount, numOfTrajectoryPoints, currentBossLevel, numOfBosses;
    public static int currentArea;
    public int currentBonus;
    /// <summary>
    /// Slots 1 to 3 mirror the ammo icons. ArrowCount writes arrows[arrowCount + 1], so arrowCount
    /// 3 reaches slot 4, the last one.
    /// </summary>
    private bool[] arrows = new bool[5];
    [HideInInspector]
    public int revived;

	[HideInInspector]
	public float jumpHeight, freezeTime = 30f, totalTime = 30, projectileOffsetX, projectileOffsetY, arrowRotation, trajAdj, bossScore, sens;
    private float fallSpeed, lastBossScore;

    [HideInInspector]
	public float groundRadius;

	private string character;
    private int difficulty;
    private float screenDpi;

	/// <summary>
	/// Gathers scene objects by name, reads the saved settings, sets up score thresholds, audio and
	/// the preview dots, then starts either the tutorial or the normal game.
	/// </summary>
	void Awake ()
	{

        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

            // Full-screen sprite that SlowMoImage, NormalSpeedImage and Warning fade in and out as
            // the slow-motion overlay.
            darkS = GameObject.Find("EffectScreen").GetComponent<SpriteRenderer>();
			

			revived = 0;

		tArrowIcon = GameObject.Find ("TriArrows");
		bossMap = GameObject.Find ("BossMap").GetComponent<Slider> ();

        startWithShield = PersistentData.instance.startWithShield;
        warnOn = false;

        infiniteAmmo = PersistentData.instance.infiniteAmmo;

        // Turns the drag distance in pixels into aim units. At 300 dpi the divisor is 100, so a
        // 200-pixel drag gives 2 units before sens is applied.
        screenDpi = Screen.dpi / 3f;

        ui = FindObjectOfType<showBonusPoints>();

        mnAnim = GameObject.Find ("Menu").GetComponent<Animator> ();

        bonusPoints = GameObject.Find("Score").GetComponent<Score>();
        currentBonus = 1000;

        jButDown = false;

        colorTexts = GameObject.FindGameObjectsWithTag ("TextColor");

        backgrounds = FindObjectsOfType<ScrollForeground> ();

        currentArea = 0;

        jumpButton = GameObject.Find("Jump").GetComponent<Image>();

		body = gameObject.GetComponent<Rigidbody2D>();

		difficulty = PersistentData.instance.difficulty;

		mainCamera = GameObject.Find("PlayerCamera").GetComponent<Camera> ();
		projectileCircle = GameObject.Find("ProjectileCircle").GetComponent<Transform> ();
		coll = GameObject.Find ("ProjectileCircle").GetComponent<Collider2D> ();

        character = PersistentData.character;
        trajectoryPoints = new GameObject[numOfTrajectoryPoints];
        getScore = GameObject.Find("Score").GetComponent<Score>();

        tablet = PersistentData.instance.tablet;

        // Tablets get double sensitivity, so the same physical drag produces a larger aim vector.
        if (tablet)
        {
            sens = PersistentData.sens * 2f;
        }
        else
        {
            sens = PersistentData.sens;
        }

        dead = false;

        anim = GetComponent<Animator>();
		// The animator controller is loaded from Resources using the character name as the asset
		// path.
		anim.runtimeAnimatorController = Resources.Load(string.Format ("{0}", character)) as RuntimeAnimatorController;
        HS1 = GameObject.Find("HighestScore1").GetComponent<HighScore1> ();
		pauseGame = GameObject.Find("UIManager").GetComponent<PauseGame>();
        HighScore1.addCount = false;
		archerSprite = GetComponent<SpriteRenderer>();

        bowFire = AudioController.arrowFire;
        jumpSound = AudioController.jump;
        hurtSound = AudioController.playerHurt;
        deathSound = AudioController.playerDead;
        pJarSound = AudioController.coin;
		powerUp = AudioController.powerUp;

        song1 = AudioController.song2;

        songDead = AudioController.song5;
        bossSong = AudioController.song6;
        bossIntro = AudioController.bossIntro;
        song2 = AudioController.song3;
        song3 = AudioController.song4;
        songAlive = song1;

            jumpCount = 0;

            arrowCount = 3;

            arrowCount1 = GameObject.Find("ArrowCount1").GetComponent<Image>();
            arrowCount2 = GameObject.Find("ArrowCount2").GetComponent<Image>();
            arrowCount3 = GameObject.Find("ArrowCount3").GetComponent<Image>();

            if (infiniteAmmo)
            {
                arrowCount1.enabled = false;
                arrowCount2.enabled = false;
                arrowCount3.enabled = false;
            }

            // When Resources holds a prefab named after the character plus "P", it replaces the
            // projectile set in the Inspector.
            if (Resources.Load(string.Format("{0}P", character)) != null)
            {
				projectile = Resources.Load(string.Format("{0}P", character)) as GameObject;
            }


		// A boss level chosen from the menu starts the run at that level's threshold.
		if (PersistentData.instance.bossLvlSelect > 0)
		{
			currentBossLevel = PersistentData.instance.bossLvlSelect;
		}
		else
		{
			currentBossLevel = 0;
		}

		if (currentBossLevel > 0)
		{
            // The threshold for level L is 50000 × (1 + L²). Level 2 gives 250000, and level 1
            // gives the same 100000 used when no level is chosen.
            lastBossScore = 50000 * (1 + (currentBossLevel) * (currentBossLevel));
            bossScore = 50000 * (1 + (currentBossLevel) * (currentBossLevel));
			bossMap.maxValue = bossScore;
		}
		else
		{
			lastBossScore = 0;
			bossScore = 100000;
			bossMap.maxValue = bossScore;
		}

		timeBar = GameObject.Find("Time").GetComponent<Slider> ();

		// The score starts at the threshold already passed, so the boss map bar starts at its
		// minimum and not at zero.
		getScore.points = lastBossScore;

		// The dots are created once and hidden. Aiming only moves them and turns their renderers
		// on.
		for (int i = 0; i < numOfTrajectoryPoints; i++)
		{
			GameObject dot = Instantiate (trajectoryPathPrefab);
			dot.GetComponent<Renderer> ().enabled = false;
			trajectoryPoints[i] = dot;
		}

        phone = GameObject.Find("Phone");
        right = GameObject.Find("Right");
        left = GameObject.Find("Left");
        jumpCheck = GameObject.Find("JumpCheck");
        tutEnemy = GameObject.Find("Obstacle").GetComponent<CreateEnemy>();
        dontJump = GameObject.Find("DontJump");

        nextObstacle = false;
        tutJumpCheck = false;

        tutorial = PersistentData.instance.tutorial;

        firedArrow = false;

        // Coroutines are started by name so that StopCoroutine with the same string can cancel
        // them later.
        if (tutorial)
        {
            StartCoroutine("StartTutorial");
        }
        else if (!tutorial)
        {
            StartCoroutine("BeginGame");
        }

        // Every Text is set to the high color first, then the "TextColor" tagged ones to the low
        // color. Tagged texts are included in the first pass too, so this order is what leaves
        // them low.
        Text[] texts = FindObjectsOfType<Text>();
        foreach (Text text in texts)
        {
            text.color = SpritePaletteSetter.High;
        }
        foreach (GameObject colorText in colorTexts)
        {
            colorText.GetComponent<Text>().color = SpritePaletteSetter.Low;
        }
    }

    /// <summary>
    /// Turns arrowCount into icon flags. For arrowCount 2 it clears arrows[3] and sets arrows[2]
    /// and arrows[1]. Only the slot just above the count is cleared, so this relies on the count
    /// having dropped one step at a time. Values above 3 would index past the array.
    /// </summary>
    public void ArrowCount()
    {
        int x = arrowCount;
        int y = x + 1;
        arrows[y] = false;

        for (; x > 0; x--)
        {
            arrows[x] = true;
        }

        ChangeArrowCount(arrows[1], arrows[2], arrows[3]);
    }

    void ChangeArrowCount(bool x, bool y, bool z)
    {
        arrowCount1.enabled = x;
        arrowCount2.enabled = y;
        arrowCount3.enabled = z;
    }

    
    /// <summary>
    /// Each frame this handles touch aiming and firing, jump physics, boss triggering, keyboard or
    /// controller aiming, the low-meter warning and the boss progress bar.
    /// </summary>
    void Update()
	{

        // With no arrows left, firing is blocked. During the tutorial canFire is never forced back
        // on here, because the tutorial coroutines control it.
        if (arrowCount < 1)
        {
            canFire = false;
        }
        else if (!tutorial)
        {
            canFire = true;
        }

        // Touch aiming works only while running, during a boss fight, or in the tutorial, and
        // never while paused or dead.
        if (running || bossExists || tutorial)
		{
			if (!pauseGame.paused)
			{
				if (!dead)
				{
                    if (canFire)
                    {
                        foreach (Touch t in Input.touches)
                        {
                            if (t.phase == TouchPhase.Began)
                            {
                                // A touch starts aiming only when it lands on the collider of the
                                // projectile circle layer. Its finger id is then the only one that
                                // later move and release events respond to.
                                if (Physics2D.OverlapPoint(mainCamera.ScreenToWorldPoint(t.position), projectileCircleLayer))
                                {
                                    //Begin the touch action
                                    sp = t.position;
                                    ep = t.position;
                                    fingerNum = t.fingerId;
                                    ShowRetical.Show();
                                    if (freezeTime > 0)
                                    {
                                        // difficulty / 4 is integer division. Difficulties 0 to 3
                                        // give a time scale of 0.3, and 4 to 7 give 0.6.
                                        Time.timeScale = 0.3f * (1 + difficulty / 4);
                                        // Stopping the refill before starting the drain keeps the
                                        // two coroutines from fighting over freezeTime.
                                        StopCoroutine("TimeUp");
                                        StartCoroutine("TimeSlow");
                                    }

                                }
                            }

                            if (t.phase == TouchPhase.Moved)
                            {


                                if (t.fingerId == fingerNum)
                                {
                                    ep = t.position;
                                    // The circle collider stays disabled from the first drag until
                                    // the release restores it.
                                    coll.enabled = false;
                                    if (canFire)
                                    {
                                        knocked = true;
                                        if (knocked)
                                        {
                                            // Drag angle in degrees, with π approximated as 3.14.
                                            // When the drag is purely vertical the division yields
                                            // ±infinity, and Atan returns ±90.
                                            arrowRotation = Mathf.Atan((sp.y - ep.y) / (sp.x - ep.x)) * 180 / 3.14f;
                                            // The aim is start minus current position, so pulling
                                            // back left and down aims right and up. The clamps
                                            // hold x in [0, 3] and y in [0, 1.5]. With a divisor
                                            // of 100 and sens 1, pulling back 450 pixels gives
                                            // 4.5, which is clamped to 3.
                                            ap.x = (((sp.x - ep.x) / screenDpi) * sens);
                                            ap.y = (((sp.y - ep.y) / screenDpi) * sens);
                                            if (((sp.x - ep.x) / screenDpi) > 3f / sens)
                                            {
                                                ap = new Vector2(3f, ap.y);
                                            }
                                            if (((sp.y - ep.y) / screenDpi) > 1.5f / sens)
                                            {
                                                ap = new Vector2(ap.x, 1.5f);
                                            }
                                            if (((sp.x - ep.x) / screenDpi) < 0)
                                            {
                                                ap = new Vector2(0, ap.y);
                                            }
                                            if (((sp.y - ep.y) / screenDpi) < 0)
                                            {
                                                ap = new Vector2(ap.x, 0);
                                            }


                                        }

                                    }
                                }
                            }

                            if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                            {
                                if (t.fingerId == fingerNum)
                                {

                                    // Only a touch that ends normally fires. A cancelled touch
                                    // skips the shot but still runs the cleanup below.
                                    if (knocked && t.phase == TouchPhase.Ended)
                                    {
                                        if (canFire)
                                        {
                                            arrow = Instantiate(projectile, new Vector3(transform.position.x, transform.position.y, 0f), Quaternion.identity);
                                            // The x and y gains differ, so the fastest shot is
                                            // (18, 27).
                                            arrow.GetComponent<Rigidbody2D>().velocity = new Vector2(ap.x * 6f, ap.y * 18f);

                                            // The triple-arrow power-up adds two copies with
                                            // vertical speed 10% above and 10% below the main
                                            // shot.
                                            if (triArrows)
                                            {
                                                arrow2 = Instantiate(projectile, new Vector3(transform.position.x, transform.position.y, 0f), Quaternion.identity);
                                                arrow2.GetComponent<Rigidbody2D>().velocity = new Vector2(ap.x * 6f, ((ap.y + .1f * ap.y) * 18f));

                                                arrow3 = Instantiate(projectile, new Vector3(transform.position.x, transform.position.y, 0f), Quaternion.identity);
                                                arrow3.GetComponent<Rigidbody2D>().velocity = new Vector2(ap.x * 6f, ((ap.y - .1f * ap.y) * 18f));
                                            }

                                            bowFire.Play();

                                            // Ammo is spent only when neither infiniteAmmo nor
                                            // triArrows is on. ArrowCount then refreshes the
                                            // icons.
                                            if (!infiniteAmmo)
                                            {
                                                if (!triArrows)
                                                {
                                                    if (arrowCount > 0)
                                                    {
                                                        arrowCount--;
                                                        ArrowCount();
                                                    }
                                                }
                                            }
                                        }

                                    }

                                    // Cleanup after every release or cancel, whether or not a shot
                                    // went out: restore the circle collider, start refilling the
                                    // meter, hide the preview and reset to normal speed. fingerNum
                                    // 20 is a value that no finger is expected to take.
                                    ShowRetical.Hide();
                                    coll.enabled = true;
                                    StopCoroutine("TimeSlow");
                                    StartCoroutine("TimeUp");
                                    for (int i = 0; i < numOfTrajectoryPoints; i++)
                                    {
                                        trajectoryPoints[i].GetComponent<Renderer>().enabled = false;
                                    }
                                    Time.timeScale = 1f;
                                    firedArrow = true;
                                    countDown = false;
                                    knocked = false;
                                    fingerNum = 20;

                                }
                            }
                        }

                    }
                }
			}
		}




            // When the current track ends outside a boss fight, the next track in the rotation
            // starts.
            if (!songAlive.isPlaying && !bossExists)
            {
                NewSong();
            }

            // jButDown follows the UI jump button through JumpButtonDown. Holding it keeps calling
            // JumpingTrue, and letting go while in the air ends the jump.
            if (jButDown == true)
                {
                JumpingTrue();
                }

                if (jButDown == false && inAir == true)
                {
                    JumpingFalse();
                }

                // The single allowed jump comes back only after landing with the air state already
                // cleared.
                if (grounded == true && !inAir)
                {
                    jumpCount = 0;
                }

                if (jumping == true && grounded == true && canJump == true)
                {
                    jumpSound.Play();
                    body.velocity = new Vector2(body.velocity.x, jumpHeight);

                }

                // While the button is held in the air below y = 5, the upward speed is reset to
                // jumpHeight every frame. A longer hold therefore rises higher, until the height
                // cap below ends the jump.
                if (jumping == true)
                {
                    if (transform.position.y < 5 && inAir == true)
                    {
                        body.velocity = new Vector2(body.velocity.x, jumpHeight);
                    }
                }

                if (transform.position.y > 5)
                {
                    inAir = false;
                    JumpingFalse();
                }

			// The preview uses the same velocity formula as the real launch, so the dots follow
			// the shot.
			if (knocked == true)
			{
				setTrajectoryPoints(new Vector2(transform.position.x, transform.position.y), new Vector2(ap.x * 6f, ap.y * 18f));
			}

        // When the score passes the threshold, CreateBoss runs at once up to its first yield,
        // which can raise level 0 to 1. From 0, lastBossScore becomes 100000, and the next
        // threshold is 50000 × (1 + 2²) = 250000.
        if (getScore.points > bossScore && currentBossLevel <= numOfBosses && !bossExists)
        {
            bossMap.minValue = bossScore;
            StartCoroutine(CreateBoss(currentBossLevel));
            bossScore = 50000 * (1 + ((currentBossLevel + 1) * (currentBossLevel + 1)));
            bossMap.maxValue = bossScore;
            }

            // The input button "Jump" aims with a fixed vector, giving a velocity of (12, 22.5).
            // It slows time harder than touch: 0.05 for difficulties 0 to 3.
            if (Input.GetButtonDown("Jump") && !pauseGame.paused && !dead)
            {
                if (canFire)
                {
                    ap = new Vector2(2f, 1.25f);
                    ShowRetical.Show();
                    knocked = true;
                    if (freezeTime > 0)
                    {
                        Time.timeScale = 0.05f * (1 + (difficulty / 4));
                        StopCoroutine("TimeUp");
                        StartCoroutine("TimeSlow");
                    }
                }
            }

            // Releasing the button fires a shot if one is being aimed. The cleanup that follows
            // matches the touch release.
            if (Input.GetButtonUp("Jump") && !pauseGame.paused && !dead)
            {
                if (canFire)
                {
                    if (knocked)
                    {
                        if (canFire)
                        {
                            arrow = Instantiate(projectile, new Vector3(transform.position.x, transform.position.y, 0f), Quaternion.identity);
                            arrow.GetComponent<Rigidbody2D>().velocity = new Vector2(ap.x * 6f, ap.y * 18f);

                            if (triArrows)
                            {
                                arrow2 = Instantiate(projectile, new Vector3(transform.position.x, transform.position.y, 0f), Quaternion.identity);
                                arrow2.GetComponent<Rigidbody2D>().velocity = new Vector2(ap.x * 6f, ((ap.y + .1f * ap.y) * 18f));

                                arrow3 = Instantiate(projectile, new Vector3(transform.position.x, transform.position.y, 0f), Quaternion.identity);
                                arrow3.GetComponent<Rigidbody2D>().velocity = new Vector2(ap.x * 6f, ((ap.y - .1f * ap.y) * 18f));
                            }

                            bowFire.Play();

                            if (!infiniteAmmo)
                            {
                                if (!triArrows)
                                {
                                    if (arrowCount > 0)
                                    {
                                        arrowCount--;
                                        ArrowCount();
                                    }
                                }
                            }
                        }

                    }

                    ShowRetical.Hide();
                    coll.enabled = true;
                    StopCoroutine("TimeSlow");
                    StartCoroutine("TimeUp");
                    for (int i = 0; i < numOfTrajectoryPoints; i++)
                    {
                        trajectoryPoints[i].GetComponent<Renderer>().enabled = false;
                    }
                    Time.timeScale = 1f;
                    firedArrow = true;
                    countDown = false;
                    knocked = false;
                    fingerNum = 20;
                }
            }

            // The overlay pulses while the meter is between 0.1 and 1. The pulse stops once the
            // meter is above 1 or drained to exactly 0.
            if (freezeTime < 1f && freezeTime > 0.1f && warnOn == false)
            {
                warnOn = true;
                StartCoroutine("Warning");
            }
            else if (freezeTime > 1f || freezeTime == 0)
            {
                warnOn = false;
                StopCoroutine("Warning");
            }
            

                // The boss map shows progress from the last threshold, set as minValue, toward the
                // next one.
                bossMap.value = getScore.points;

    }

   
	/// <summary>
	/// The ground check runs in the physics step. Its result feeds both the jump logic and the
	/// animator.
	/// </summary>
	void FixedUpdate ()
	{
		grounded = Physics2D.OverlapCircle (groundCheck.position, groundRadius, whatIsGround);
		anim.SetBool ("Grounded", grounded);
		anim.SetBool ("Running", running);
	}

    public void PowerUpSoundStart()
    {
        powerUp.Play();
    }

    /// <summary>
    /// Swaps the overlay alpha between 0.25 and 0.75 every 0.1 real seconds until warnOn is
    /// cleared. Real-time waits keep the pulse rate steady while the game is slowed.
    /// </summary>
    IEnumerator Warning()
    {
        while (warnOn)
        {
            darkS.color = new Color(darkS.color.r, darkS.color.g, darkS.color.b, 0.25f);
            yield return new WaitForSecondsRealtime(0.1f);
            darkS.color = new Color(darkS.color.r, darkS.color.g, darkS.color.b, 0.75f);
            yield return new WaitForSecondsRealtime(0.1f);
        }
    }

    /// <summary>
    /// Hook for the on-screen jump button: true on press, false on release.
    /// </summary>
    public void JumpButtonDown(bool down)
    {
        if (down)
        {
            jButDown = true;
        }
        else
        {
            jButDown = false;
        }
    }

    /// <summary>
    /// jumpCount below 1 allows one jump per landing. The sound, dust and animation play only from
    /// the ground, but the jump flags are set even when airborne. canJump goes false until
    /// JumpingFalse runs.
    /// </summary>
    public void JumpingTrue()
    {
        if (canJump && jumpCount < 1)
        {
            if (grounded && canJump)
            {
                jumpSound.Play();
                Instantiate(dustCloud, new Vector2(dCloudSpawn.transform.position.x, 1.9f), Quaternion.identity);
                    anim.Play("Jump1");
            }

            
                jumping = true;
                inAir = true;
                jumpCount++;
            canJump = false;
        }
    }

    /// <summary>
    /// Ends a jump that is in progress and re-enables jumping. Calls made while not jumping do
    /// nothing.
    /// </summary>
    public void JumpingFalse()
    {

        if (jumping)
        {
                anim.Play("Jump3");
            
            jumping = false;
            canJump = true;
            inAir = false;
        }
  
    }

    /// <summary>
    /// Cycles song1, song2, song3, then song1 again. If songAlive is none of these three, nothing
    /// plays.
    /// </summary>
    void NewSong()
    {
        if (!dead)
        {
            if (songAlive == song1)
            {
                songAlive = song2;
                songAlive.Play();
            }
            else if(songAlive == song2)
            {
                songAlive = song3;
                songAlive.Play();
            }
            else if (songAlive == song3)
            {
                songAlive = song1;
                songAlive.Play();
            }
        }
        
    }

		/// <summary>
		/// Drains the meter every frame until it is empty, then forces normal speed even if the
		/// player is still aiming. Dividing by timeScale makes the drain real-time. At difficulty 1
		/// it drains 2.5 per real second, so a meter of 5 lasts 2 seconds.
		/// </summary>
		IEnumerator TimeSlow()
		{

        StopCoroutine("NormalSpeedImage");
        StartCoroutine("SlowMoImage");
        StopCoroutine("NormalSpeedSound");
        StartCoroutine("SlowMoSound");

        while (freezeTime > 0)
			{
				countDown = true;
				freezeTime -= Time.deltaTime * (1.5f + (difficulty * 1f)) / Time.timeScale;
                timeBar.value = freezeTime;
				yield return 0;
			}

			freezeTime = 0;
			countDown = false;
        warnOn = false;
			Time.timeScale = 1f;

        StopCoroutine("SlowMoImage");
        StartCoroutine("NormalSpeedImage");
        StopCoroutine("SlowMoSound");
        StartCoroutine("NormalSpeedSound");

    }

	/// <summary>
	/// Refills at 5 + difficulty per scaled second and stops at 5, possibly overshooting by one
	/// frame. At difficulty 0, a full refill from empty takes 1 second.
	/// </summary>
	IEnumerator TimeUp()
	{
        StopCoroutine("SlowMoImage");
        StartCoroutine("NormalSpeedImage");
        StopCoroutine("SlowMoSound");
        StartCoroutine("NormalSpeedSound");
        while (freezeTime < 5) {
			freezeTime += Time.deltaTime * (5 + difficulty);
            timeBar.value = freezeTime;
            yield return 0;
        }
	}

    /// <summary>
    /// Moves the overlay to the "Greenscreen" sorting layer and fades its alpha from 0 to 0.75 at 4
    /// per real second, which takes about 0.19 seconds.
    /// </summary>
    IEnumerator SlowMoImage()
    {
        float x = 0;

        darkS.color = new Color(darkS.color.r, darkS.color.g, darkS.color.b, 0);
        darkS.sortingLayerName = "Greenscreen";
        darkS.enabled = true;

        while (x < 0.75f)
        {
            x += 4 * Time.deltaTime / Time.timeScale;
            darkS.color = new Color(darkS.color.r, darkS.color.g, darkS.color.b, x);
            yield return 0;
        }

        darkS.color = new Color(darkS.color.r, darkS.color.g, darkS.color.b, 0.75f);

    }

    /// <summary>
    /// Always fades from 0.75, whatever the current alpha is. It then hides the overlay and returns
    /// it to the "Blackscreen" sorting layer.
    /// </summary>
    IEnumerator NormalSpeedImage()
    {
        float x = 0.75f;

            while (x > 0)
            {
                x -= 4 * Time.deltaTime / Time.timeScale;
                darkS.color = new Color(darkS.color.r, darkS.color.g, darkS.color.b, x);
                yield return 0;
            }

            darkS.color = new Color(darkS.color.r, darkS.color.g, darkS.color.b, 0);

        darkS.enabled = false;
        darkS.sortingLayerName = "Blackscreen";

    }

	/// <summary>
	/// Lowers the pitch of the regular and boss music from 1 to 0.85 over about 0.15 real seconds.
	/// </summary>
	IEnumerator SlowMoSound()
	{

        float x = 1f;

        while (x > 0.85f)
        {
            x -= Time.deltaTime / Time.timeScale;
            songAlive.pitch = x;
            bossSong.pitch = x;
            yield return 0;
        }

        bossSong.pitch = 0.85f;
        songAlive.pitch = 0.85f;

    }

	/// <summary>
	/// Raises both music tracks from pitch 0.85 back to 1 at the same real-time rate.
	/// </summary>
	IEnumerator NormalSpeedSound()
	{

        float x = 0.85f;

        while (x < 1f)
        {
            x += Time.deltaTime / Time.timeScale;
            songAlive.pitch = x;
            bossSong.pitch = x;
            yield return 0;
        }

        songAlive.pitch = 1f;
        bossSong.pitch = 1f;

    }

	/// <summary>
	/// After 10 + 2 × difficulty scaled seconds, restores one heart if health is still below 3.
	/// Each run restores at most one heart, and Blinking restarts the timer on every hit.
	/// </summary>
	IEnumerator HealthRegen ()
	{
		float x = 0;
		if (health < 3) {
			while (x < (10 + (2 * difficulty))) {
				x += Time.deltaTime;
				yield return 0;
			}
            if (health < 3)
            {
                health++;
                ChangeHealth(health);
            }
		}
		yield return 0;
	}

	/// <summary>
	/// Same pattern as ArrowCount. For health 1 it clears hearts[2] and sets hearts[1]; hearts[3]
	/// was already cleared on the way down from 3. PauseGame draws the icons from the three flags.
	/// </summary>
	public void ChangeHealth (int i)
	{
		if (i < 3) {
			hearts [i + 1] = false;
		}

		for (; i > 0; i--) {
			hearts [i] = true;
		}

		PauseGame.instance.ChangeHealth (hearts [1], hearts [2], hearts [3]);

	}

	/// <summary>
	/// Places each dot on a projectile arc sampled every 0.1 seconds, using gravity magnitude + 2.
	/// Each dot also shifts right by trajAdj times its index.
	/// </summary>
	private void setTrajectoryPoints (Vector2 pStartPosition, Vector2 pVelocity)
	{

		// Splitting into speed and angle and then back into Cos and Sin gives the same components
		// as pVelocity.x and pVelocity.y.
		float velocity = Mathf.Sqrt (pVelocity.x * pVelocity.x + pVelocity.y * pVelocity.y);
		float angle = Mathf.Rad2Deg * (Mathf.Atan2 (pVelocity.y, pVelocity.x));

		float fTime = 0;

		for (int i = 0; i < numOfTrajectoryPoints; i++) {
			float dx = velocity * Mathf.Cos (angle * Mathf.Deg2Rad) * fTime + (trajAdj * i);
			// With a velocity of (12, 22.5) and gravity 9.81, the dot at t = 0.5 sits at dy =
			// 11.25 - 11.81 × 0.25 / 2 ≈ 9.77.
			float dy = velocity * fTime * Mathf.Sin (angle * Mathf.Deg2Rad) - ((Physics2D.gravity.magnitude + 2) * fTime * fTime / 2f);
			Vector2 pos = new Vector2 (pStartPosition.x + dx, pStartPosition.y + dy);
			trajectoryPoints [i].transform.position = pos;
			trajectoryPoints [i].GetComponent<Renderer> ().enabled = true;
			fTime += 0.1f;
		}

	}

    /// <summary>
    /// Holds the player still for one second before enabling running, jumping and firing. It then
    /// applies the starting shield if one was bought.
    /// </summary>
    IEnumerator BeginGame()
    {

            yield return new WaitForSeconds(1f);

            running = true;
            canJump = true;
            canFire = true;

        if (startWithShield)
        {
            PowerUpController.instance.StartCoroutine("ShieldOn");
        }

    }

    /// <summary>
    /// Starts a boss fight. It clears objects through DestroyEverything, spawns the "BossLevel{i}"
    /// prefab, ends any aim in progress, plays the intro, and refills the arrows. Level 0 is
    /// promoted to 1 before loading.
    /// </summary>
    IEnumerator CreateBoss(int i)
    {
        DestroyEverything[] items = FindObjectsOfType<DestroyEverything>();
        foreach (DestroyEverything item in items)
        {
            item.DestroyObjectsSequence();
        }

        // This runs before Update raises bossScore, so it stores the threshold that was just
        // passed.
        lastBossScore = bossScore;

        if (currentBossLevel == 0)
        {
            currentBossLevel = 1;
            i = 1;
        }

        bossExists = true;

        GameObject newBoss = Instantiate(Resources.Load(string.Format("BossLevel{0}", i.ToString()), typeof(GameObject)), new Vector2(9f, -.07f), Quaternion.identity) as GameObject;

        yield return new WaitForEndOfFrame();

        songAlive.Pause();

        // A shot being aimed when the boss appears is fired straight away, so the held aim is not
        // lost. The lines after it repeat the release cleanup from Update.
        if (knocked)
        {
            arrow = Instantiate(projectile, new Vector3(transform.position.x, transform.position.y, 0f), Quaternion.identity);
            arrow.GetComponent<Rigidbody2D>().velocity = new Vector2(ap.x * 6f, ap.y * 18f);
            bowFire.Play();
        }

        ShowRetical.Hide();
        coll.enabled = true;
        StopCoroutine("TimeSlow");
        StartCoroutine("TimeUp");
        for (int x = 0; x < numOfTrajectoryPoints; x++)
        {
            trajectoryPoints[x].GetComponent<Renderer>().enabled = false;
        }
        Time.timeScale = 1f;
        firedArrow = true;
        countDown = false;
        knocked = false;
        fingerNum = 20;

        bossIntro.Play();

        // The boss song starts one second before the intro clip ends.
        yield return new WaitForSeconds(bossIntro.clip.length - 1f);

        bossSong.Play();

        // The jar bonus grows with boss level: level 1 gives 750.
        currentBonus = 500 + (250 * currentBossLevel);

        arrowCount = 3;
        ArrowCount();

    }

    /// <summary>
    /// Called when a boss dies. It fires any held aim, resets aiming and slow motion, and refills
    /// hearts and arrows.
    /// </summary>
    public void BossKilled()
    {
        if (knocked)
        {
            arrow = Instantiate(projectile, new Vector3(transform.position.x, transform.position.y, 0f), Quaternion.identity);
            arrow.GetComponent<Rigidbody2D>().velocity = new Vector2(ap.x * 6f, ap.y * 18f);
            bowFire.Play();
        }

        ShowRetical.Hide();
        coll.enabled = true;
        StopCoroutine("TimeSlow");
        StartCoroutine("TimeUp");
        for (int x = 0; x < numOfTrajectoryPoints; x++)
        {
            trajectoryPoints[x].GetComponent<Renderer>().enabled = false;
        }
        Time.timeScale = 1f;
        firedArrow = true;
        countDown = false;
        knocked = false;
        fingerNum = 20;

        health = 3;
        ChangeHealth(health);

        arrowCount = 3;
        ArrowCount();
    }

    /// <summary>
    /// Handles damage, jar pickups and tutorial triggers. Damage needs the player alive and not in
    /// the post-hit blink.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {

        if (!dead && !noHit)
        {
            if (other.tag == "Enemy" || other.tag == "Boss" )
            {
                // The shield absorbs the hit: feedback plays, but health and noHit are left
                // unchanged.
                if (shieldOn)
                {
                    StartCoroutine (PowerUpController.instance.ShieldBlink ());
                    hurtSound.Play ();
                    StartCoroutine (setCameraSize.Shake (.15f, .15f, 1));
                }
                else
                {
                    // noHit stays true until Blinking finishes about 0.9 seconds later, so one
                    // contact costs only one heart.
                    health--;
                    ChangeHealth (health);
                    noHit = true;
                    StartCoroutine ("Blinking");
                }

                // On the last heart, the blink is stopped and Death takes over.
                if (health == 0)
				{
					StopCoroutine("Blinking");
					StartCoroutine("Death");
				}
            }

            // Bomb hits take the same path as enemy and boss contact.
            if (other.tag == "HitBomb")
            {
                if (shieldOn)
                {
                    StartCoroutine (PowerUpController.instance.ShieldBlink ());
                    hurtSound.Play ();
                    StartCoroutine (setCameraSize.Shake (.15f, .15f, 1));
                }
                else
                {
                health--;
                ChangeHealth (health);
                noHit = true;
                StartCoroutine ("Blinking");
                }

					if (health == 0)
					{
						StopCoroutine("Blinking");
						StartCoroutine("Death");
					}
            }

        }

        if (!dead)
		{
            if (other.tag == "PowerJar")
            {
                Destroy(other.transform.gameObject);
                // A jar adds the current bonus to the score, plus 5 of the pJarCount currency, or
                // 10 while the double bonus is active. ContinueMenuDiam spends this currency.
                bonusPoints.points = bonusPoints.points + (currentBonus);
                if (PersistentData.instance.doubleDiamActive) {
                    pauseGame.pJarCount += 10;
                }
                else {
                    pauseGame.pJarCount += 5;
                }
                ui.NonBullseyePop (currentBonus);
                mnAnim.Play ("bns_pnts");
                pJarSound.Play();
            }
        }

        if (tutorial)
        {
            // Tutorial triggers are told apart by object name. Each one starts the coroutine that
            // drives its step.
            if (other.tag == "TutTrigger")
            {
                if (other.name == "TutMine")
                {
                    StartCoroutine("JumpOverMine");
                }
                if (other.name == "TutLaser")
                {
                    StartCoroutine("RunUnderLaser");
                }
                if (other.name == "TutPLaser")
                {
                    StartCoroutine("ShootPLaser");
                }
                if (other.name == "TutGate")
                {
                    StartCoroutine("JumpGate");
                }
                if (other.name == "TutTarget")
                {
                    StartCoroutine("TutTarget");
                }
            }

            // Set when the player reaches the collider that ShowJump enables. StartTutorial waits
            // on this flag.
            if (other.tag == "JumpCheck")
            {
                tutJumpCheck = true;
                Debug.Log("JumpCheck");
            }
        }

    }

    /// <summary>
    /// Each ground contact spawns landing dust at a fixed height and plays the landing sound.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            Instantiate(dustCloud, new Vector2(dCloudSpawn.transform.position.x, 1.9f), Quaternion.identity);
            AudioController.land.Play();
        }
    }

    /// <summary>
    /// Plays hurt feedback, restarts the heart regen timer, and flickers the sprite over nine waits
    /// of 0.1 scaled seconds. It clears noHit at the end.
    /// </summary>
    IEnumerator Blinking()
    {
        hurtSound.Play();
        StartCoroutine(setCameraSize.Shake(.15f, .15f, 1));
        StopCoroutine("HealthRegen");
        StartCoroutine("HealthRegen");

        archerSprite.enabled = false;
        yield return new WaitForSeconds(.1f);
        archerSprite.enabled = true;
        yield return new WaitForSeconds(.1f);
        archerSprite.enabled = false;
        yield return new WaitForSeconds(.1f);
        archerSprite.enabled = true;
        yield return new WaitForSeconds(.1f);
        archerSprite.enabled = false;
        yield return new WaitForSeconds(.1f);
        archerSprite.enabled = true;
        yield return new WaitForSeconds(.1f);
        archerSprite.enabled = false;
        yield return new WaitForSeconds(.1f);
        archerSprite.enabled = true;
        yield return new WaitForSeconds(.1f);
        archerSprite.enabled = false;
        yield return new WaitForSeconds(.1f);
        archerSprite.enabled = true;
        noHit = false;
    }

    /// <summary>
    /// Fires any held aim and runs the release cleanup. After half a second it marks the player
    /// dead and switches to the death music. Fewer than three revives offers a continue panel;
    /// otherwise it saves and opens the death menu.
    /// </summary>
    IEnumerator Death()
    {
        if (knocked)
        {
            arrow = Instantiate(projectile, new Vector3(transform.position.x, transform.position.y, 0f), Quaternion.identity);
            arrow.GetComponent<Rigidbody2D>().velocity = new Vector2(ap.x * 6f, ap.y * 18f);
            bowFire.Play();
        }
        ShowRetical.Hide();
        coll.enabled = true;
        StopCoroutine("TimeSlow");
        StartCoroutine("TimeUp");
        for (int i = 0; i < numOfTrajectoryPoints; i++)
        {
            trajectoryPoints[i].GetComponent<Renderer>().enabled = false;
        }
        Time.timeScale = 1f;
        firedArrow = true;
        countDown = false;
        knocked = false;
        fingerNum = 20;
        running = false;
        deathSound.Play();
        yield return new WaitForSeconds(.5f);
        StopCoroutine("HealthRegen");
        dead = true;
        arrowCount1.enabled = false;
        arrowCount2.enabled = false;
        arrowCount3.enabled = false;
        songAlive.Stop();
        bossSong.Stop();
        songDead.Play();
        PopUpManager.instance.deathCount++;
        // Panels are shown by moving them to (0, 0) and hidden at (1000, 0). bundlePurchased
        // decides which of the two panels appears.
        if (revived < 3 && PersistentData.instance.bundlePurchased == false)
        {
            GameObject.Find("ContinuePanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        }
        else if (revived < 3 && PersistentData.instance.bundlePurchased == true)
        {
            GameObject.Find("ContinueNoAdPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        }
        else
        {
            HighScore1.UpdateScore();
			// Infinite ammo is cleared in saved data before saving, so it does not carry into the
			// next run.
			PersistentData.instance.infiniteAmmo = false;
            PersistentData.instance.SaveGameData(difficulty);
            PauseGame.instance.StartCoroutine("OnDeathMenu");
        }
    }

    /// <summary>
    /// Declining the continue ends the run with the same score update and save as the final branch
    /// of Death.
    /// </summary>
    public void ContinueMenuClose()
    {
        PauseGame.instance.StartCoroutine("OnDeathMenu");
        GameObject.Find("ContinuePanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 0);
        GameObject.Find("ContinueNoAdPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 0);
        HighScore1.UpdateScore();
		PersistentData.instance.infiniteAmmo = false;
        PersistentData.instance.SaveGameData(difficulty);
    }
    /// <summary>
    /// Only shows the ad. Any revival that follows is left to ShowAds.
    /// </summary>
    public void ContinueMenuAd()
    {
        ShowAds show = GameObject.Find("UIManager").GetComponent<ShowAds>();
        show.ShowRevivalAd();
    }

    /// <summary>
    /// A revive costs 1000 of pJarCount. The new balance is saved before the revival starts.
    /// </summary>
    public void ContinueMenuDiam()
    {
        if (pauseGame.pJarCount >= 1000)
        {
            pauseGame.pJarCount -= 1000;
            PersistentData.instance.diaCount = pauseGame.pJarCount;
            PersistentData.instance.SaveGameData(difficulty);

            StartCoroutine("RevivalSequence");
        }
        else
        {
            PopUpManager.instance.NewPopUp(string.Empty, "Not enough diamonds!");
        }
    }

    public void ContinueMenuNoAd()
    {
        StartCoroutine("RevivalSequence");
    }

    /// <summary>
    /// Hides both panels, resumes the boss or regular music, and restores hearts, ammo and firing.
    /// It clears obstacles with DestroyEverything and counts the revive toward the limit of three.
    /// </summary>
    public IEnumerator RevivalSequence()
    {
        GameObject.Find("ContinuePanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 0);
            GameObject.Find("ContinueNoAdPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 0);
        songDead.Stop();
        if (bossExists)
        {
            bossSong.Play();
        }
        else
        {
            songAlive.Play();
            }
        dead = false;
        health = 3;
        ChangeHealth(health);
        arrowCount = 3;
        canFire = true;
        knocked = false;
        countDown = false;
        // When death came through the damage path, noHit is still true from the fatal hit.
        // Blinking clears it only at its end, which gives a short grace period.
        StartCoroutine("Blinking");
        pauseGame.StartCoroutine("Revival");
        if (!infiniteAmmo)
        {
            arrowCount1.enabled = true;
            arrowCount2.enabled = true;
            arrowCount3.enabled = true;
        }
        revived++;
        DestroyEverything[] items = FindObjectsOfType<DestroyEverything>();
        foreach (DestroyEverything item in items)
        {
            item.DestroyObjectsSequence();
        }
        yield return 0;

    }

    /// <summary>
    /// Static entry that restarts the area change on the singleton, so a second call cancels one
    /// already running.
    /// </summary>
    public static void NextArea()
    {
        instance.StopCoroutine("NextAreaRoutine");
        instance.StartCoroutine("NextAreaRoutine");
    }
	/// <summary>
	/// Cycles currentArea through 0, 1 and 2. Tagged texts use the low color in area 0 and the high
	/// color elsewhere. Every scrolling foreground switches to the new area's image.
	/// </summary>
	IEnumerator NextAreaRoutine()
	{

			float x = 0;

            if (currentArea < 2)
            {
                currentArea++;
            }
            else
            {
                currentArea = 0;
            }

         if (currentArea == 0)
            {
                foreach (GameObject colorText in colorTexts)
                {
                    colorText.GetComponent<Text>().color = SpritePaletteSetter.Low;
                }
            }
            else
            {
                foreach (GameObject colorText in colorTexts)
                {
                    colorText.GetComponent<Text>().color = SpritePaletteSetter.High;
                }
            }

        foreach (ScrollForeground bg in backgrounds)
        {
            bg.ChangeImage(currentArea);
        }
        
			yield return 0;
    }

    /// <summary>
    /// Runs the tutorial in order. It shows the phone, demonstrates a jump, waits for tutJumpCheck,
    /// then spawns obstacle sets 1 to 5. After each set it waits for nextObstacle and clears it
    /// again before moving on. Jar collection comes last, then the controls are restored and the
    /// finished tutorial is saved.
    /// </summary>
    IEnumerator StartTutorial()
    {
        jumpButton.raycastTarget = false;
        canFire = false;
        running = true;
        StartCoroutine("ShowPhone");
        phoneVisible = true;
        while (phoneVisible)
        {
            yield return 0;
        }

        StartCoroutine("ShowJump");

        while (tutJumpCheck == false)
        {
            yield return 0;
        }

        tutEnemy.CreateSetObstacle(1);
        nextObstacle = false;

        while (nextObstacle == false)
        {
            yield return 0;
        }

        tutEnemy.CreateSetObstacle(2);
        nextObstacle = false;

        while (nextObstacle == false)
        {
            yield return 0;
        }

        tutEnemy.CreateSetObstacle(3);
        nextObstacle = false;

        while (nextObstacle == false)
        {
            yield return 0;
        }

        tutEnemy.CreateSetObstacle(4);
        nextObstacle = false;

        while (nextObstacle == false)
        {
            yield return 0;
        }

        tutEnemy.CreateSetObstacle(5);
        nextObstacle = false;

        while (nextObstacle == false)
        {
            yield return 0;
        }

        nextObstacle = false;

        StartCoroutine("CollectJars");

        while (nextObstacle == false)
        {
            yield return 0;
        }

        jumpButton.raycastTarget = true;
        canFire = true;
        canJump = true;
        tutorial = false;

        if (startWithShield)
        {
            PowerUpController.instance.StartCoroutine("ShieldOn");
        }

        PersistentData.instance.tutorial = false;
            PersistentData.instance.SaveGameData(difficulty);
    }

    /// <summary>
    /// Grows the phone to scale 4 at 10 per second, holds it for 1.5 seconds, and shrinks it away.
    /// It then parks it at y = -80 and clears phoneVisible for StartTutorial.
    /// </summary>
    IEnumerator ShowPhone()
    {
        phone.transform.localScale = new Vector2(0, 0);
        phone.transform.position = new Vector2(phone.transform.position.x, 2.5f);
        while (phone.transform.localScale.x < 4f)
        {
            phone.transform.localScale = new Vector2(phone.transform.localScale.x + 10f * Time.deltaTime, phone.transform.localScale.y + 10f * Time.deltaTime);
            yield return 0;
        }

        phone.transform.localScale = new Vector2(4f, 4f);

        yield return new WaitForSeconds(1.5f);

        while (phone.transform.localScale.x > 0)
        {
            phone.transform.localScale = new Vector2(phone.transform.localScale.x - 10f * Time.deltaTime, phone.transform.localScale.y - 10f * Time.deltaTime);
            yield return 0;
        }

        phone.transform.localScale = new Vector2(0, 0);
        phone.transform.position = new Vector2(0, -80f);

        phoneVisible = false;

    }

    /// <summary>
    /// A scripted demo that presses jButDown for 0.1 and then 0.9 seconds, so Update performs a
    /// short hop and then a held jump. The hand icon is sized 2 while pressed and 3 while released.
    /// It ends by enabling the check collider and clearing tutJumpCheck.
    /// </summary>
    IEnumerator ShowJump()
    {
        canJump = true;

        right.transform.position = new Vector2(right.transform.position.x, .9f);
        yield return new WaitForSeconds(.5f);
        right.transform.localScale = new Vector2(2f, 2f);
        jButDown = true;
        yield return new WaitForSeconds(.1f);
        jButDown = false;
        JumpingFalse();
        right.transform.localScale = new Vector2(3f, 3f);
        yield return new WaitForSeconds(.5f);
        right.transform.localScale = new Vector2(2f, 2f);
        jButDown = true;
        yield return new WaitForSeconds(.9f);
        jButDown = false;
        right.transform.localScale = new Vector2(3f, 3f);
        yield return new WaitForSeconds(.5f);
        right.transform.position = new Vector2(right.transform.position.x, -80f);
        jumpCheck.GetComponent<BoxCollider2D>().enabled = true;
        tutJumpCheck = false;



    }

    /// <summary>
    /// Real-time waits keep the thumb pulsing while JumpOverMine and JumpGate hold time at scale 0.
    /// </summary>
    IEnumerator ShowJumpThumb()
    {
        right.transform.position = new Vector2(right.transform.position.x, .9f);

        while (!nextObstacle)
        {
            right.transform.localScale = new Vector2(3f, 3f);
            yield return new WaitForSecondsRealtime(.25f);
            right.transform.localScale = new Vector2(2f, 2f);
            yield return new WaitForSecondsRealtime(.5f);
        }
    }

    /// <summary>
    /// Slides the hand diagonally from (3, 3) down to y = 0 and repeats, until firedArrow is set by
    /// a release. It then hides the hand at y = -80.
    /// </summary>
    IEnumerator ShowFire()
    {
        firedArrow = false;
        left.transform.position = new Vector2(3f, 3f);
        yield return new WaitForSeconds(.25f);
        left.transform.localScale = new Vector2(2f, 2f);

        while (!firedArrow)
        {
            while (left.transform.position.y > 0)
            {
                left.transform.position = new Vector2(left.transform.position.x - 1f * Time.deltaTime, left.transform.position.y - 1f * Time.deltaTime);
                yield return 0;
            }
            left.transform.position = new Vector2(3f, 3f);
            yield return 0;
            }
        left.transform.position = new Vector2(left.transform.position.x, -80);
    }

    /// <summary>
    /// Freezes the game at the mine until the jump button is pressed. Real-time waits and per-frame
    /// yields still run at time scale 0.
    /// </summary>
    IEnumerator JumpOverMine()
    {
        Time.timeScale = 0f;
        
        StartCoroutine("ShowJumpThumb");
        yield return new WaitForSecondsRealtime(.25f);
        jumpButton.raycastTarget = true;

        while (!jButDown)
        {
            yield return 0;
        }
        StopCoroutine("ShowJumpThumb");
        right.transform.position = new Vector2(right.transform.position.x, -80f);
        jumpButton.raycastTarget = false;
        Time.timeScale = 1f;
        canJump = false;
        nextObstacle = true;

    }

    /// <summary>
    /// Shows the "don't jump" sign for 1.25 real seconds with the game frozen, then resumes and
    /// signals the next step.
    /// </summary>
    IEnumerator RunUnderLaser()
    {
        Time.timeScale = 0f;
        
        dontJump.transform.position = new Vector2 (dontJump.transform.position.x, .9f);
        yield return new WaitForSecondsRealtime(1.25f);

        dontJump.transform.position = new Vector2 (dontJump.transform.position.x, -80);

        Time.timeScale = 1f;
        nextObstacle = true;
    }

    /// <summary>
    /// Stops running and allows firing, with trajAdj at 0 so the preview dots carry no sideways
    /// spread. It waits for nextObstacle before restoring the running state.
    /// </summary>
    IEnumerator ShootPLaser()
    {

        trajAdj = 0;
        running = false;
        canFire = true;
        StartCoroutine("ShowFire");

        while (!nextObstacle)
        {
            yield return 0;
        }

        StopCoroutine("ShowFire");

        left.transform.position = new Vector2(left.transform.position.x, -80);
        running = true;
        canFire = false;
        firedArrow = false;


    }

    /// <summary>
    /// Like JumpOverMine, but the button works at once. After resuming it waits half a second
    /// before signalling the next step.
    /// </summary>
    IEnumerator JumpGate()
    {
        Time.timeScale = 0f;
        StartCoroutine("ShowJumpThumb");
        jumpButton.raycastTarget = true;
        while (!jButDown)
        {
            yield return 0;
        }
        StopCoroutine("ShowJumpThumb");
        jumpButton.raycastTarget = false;
        right.transform.position = new Vector2(right.transform.position.x, -80f);
        Time.timeScale = 1f;
        yield return new WaitForSeconds(.5f);
        nextObstacle = true;

    }

    /// <summary>
    /// Allows both firing and jumping until nextObstacle is set, then locks them again. It sets
    /// trajAdj to 0.6 for the rest of the run.
    /// </summary>
    IEnumerator TutTarget()
    {
        running = false;
        canFire = true;
        canJump = true;
        jumpButton.raycastTarget = true;
        StartCoroutine("ShowFire");

        while (!nextObstacle)
        {
            yield return 0;
        }

        StopCoroutine("ShowFire");

        left.transform.position = new Vector2(left.transform.position.x, -80);
        canJump = false;
        jumpButton.raycastTarget = false;
        canFire = false;
        running = true;
        trajAdj = .6f;
    }

    /// <summary>
    /// Spawns set 6 and runs for three seconds, then pauses with the check mark for 1.25 seconds.
    /// It resumes and sets nextObstacle, which also ends ShowCheck.
    /// </summary>
    IEnumerator CollectJars()
    {
        tutEnemy.CreateSetObstacle(6);
        yield return new WaitForSeconds(3f);
        running = false;
        StartCoroutine("ShowCheck");
        yield return new WaitForSeconds(1.25f);
        running = true;
        yield return new WaitForSeconds(.25f);
        nextObstacle = true;

    }
    /// <summary>
    /// Pulses the check mark's scale between 0.75 and 1 at 1 per second until nextObstacle is set,
    /// then moves it off screen.
    /// </summary>
    IEnumerator ShowCheck()
    {
        GameObject check = GameObject.Find("CheckMark");
        check.transform.position = new Vector2(4.5f, 3f);

        while (!nextObstacle)
        {
            while (check.transform.localScale.y > .75f)
            {
                check.transform.localScale = new Vector2(check.transform.localScale.x - 1f * Time.deltaTime, check.transform.localScale.y - 1f * Time.deltaTime);
                yield return 0;
            }
            while (check.transform.localScale.y < 1f)
            {
                check.transform.localScale = new Vector2(check.transform.localScale.x + 1f * Time.deltaTime, check.transform.localScale.y + 1f * Time.deltaTime);
                yield return 0;
            }
            check.transform.localScale = new Vector2(1f, 1f);
        }

        check.transform.position = new Vector2(check.transform.position.x, -80f);

    }


}
