/*
 * Drives a scripted archer that jumps and fires on cue instead of from player input. Other code
 * calls the static Action with a cue name, which restarts a matching coroutine; that coroutine
 * either fires an arrow at once or waits and then runs a timed jump. A jump is a window opened by
 * JumpingTrue and closed by JumpingFalse, and while it is open Update holds the upward velocity at
 * jumpHeight. FixedUpdate refreshes the grounded flag from a circle overlap and passes it, with
 * running, to the Animator. Awake caches components and the shared AudioController sources, then
 * starts a one-second delay before the play flags are set.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ArcherControllerMM : MonoBehaviour
{
    private static ArcherControllerMM instance;

    public bool canFire = true;

    public GameObject dustCloud;
    public GameObject dCloudSpawn;

    private Collider2D enemyType;

    private ScrollForegroundMM[] backgrounds;
    private Camera mainCamera;
    private Animator anim;
    private AudioSource bowFire;
    private AudioSource jumpSound;
    private AudioSource hurtSound;
    private AudioSource deathSound;
    private AudioSource pJarSound;

    public SpriteRenderer archerSprite;
    public LayerMask whatIsGround;

    private GameObject arrow;
    public GameObject projectile;

    private Rigidbody2D body;

    private bool jumping;
    private bool inAir;
    private bool grounded;
    public bool running;
    private bool countDown;

    public float jumpHeight;
    float fallSpeed;
    public float projectileOffsetX;
    public float projectileOffsetY;
    public float arrowRotation;

    public bool canJump;

    public Transform groundCheck;
    public float groundRadius;

    /// <summary>
    /// Shared by all instances and reset to 0 on every Awake.
    /// </summary>
    public static int currentArea;

    void Awake()
    {
        // A newer controller takes over, and the earlier component is destroyed so that only this
        // one receives Action calls.
        if (instance != null)
        {
            Destroy(instance);
        }

        instance = this;

        backgrounds = FindObjectsOfType<ScrollForegroundMM>();
        currentArea = 0;
        
        body = gameObject.GetComponent<Rigidbody2D>();
        mainCamera = GameObject.Find("MainCamera").GetComponent<Camera>();
        anim = GetComponent<Animator>();
        StartCoroutine(BeginGame());

        HighScore1.addCount = false;

        archerSprite = GetComponent<SpriteRenderer>();
        bowFire = AudioController.arrowFire;
        jumpSound = AudioController.jump;
        hurtSound = AudioController.playerHurt;
        deathSound = AudioController.playerDead;
        pJarSound = AudioController.coin;
    }

    // Update is called once per frame
    void Update()
    { 
        // Starts the climb only on a frame where the character is on the ground, so a call made in
        // mid-air does not launch again.
        if (jumping == true && grounded == true && canJump == true)
        {
            jumpSound.Play();
            body.velocity = new Vector2(body.velocity.x, jumpHeight);
        }

        if (jumping == true)
        {
            // Pins the upward velocity at jumpHeight every frame while the window stays open, so a
            // longer JumpTime gives a higher arc, capped by the y 5 check below.
            if (transform.position.y < 5 && inAir == true)
            {
                body.velocity = new Vector2(body.velocity.x, jumpHeight);
            }
        }

        // Once the character passes y 5 the window closes early and gravity takes over, even if
        // JumpTime has not finished.
        if (transform.position.y > 5)
        {
            JumpingFalse();
        }
    }

    /// <summary>
    /// Names are matched exactly, and any other string does nothing. Stopping before starting means
    /// a repeated cue restarts its timer instead of running a second copy.
    /// </summary>
    public static void Action(string actionType)
    {
        if (actionType == "Mine")
        {
            instance.StopCoroutine("Mine");
            instance.StartCoroutine("Mine");
        }
        else if (actionType == "PoweredLaser")
        {
            instance.StopCoroutine("PoweredLaser");
            instance.StartCoroutine("PoweredLaser");
        }
        else if (actionType == "DBox")
        {
            instance.StopCoroutine("DBox");
            instance.StartCoroutine("DBox");
        }
        else if (actionType == "Hurdle")
        {
            instance.StopCoroutine("Hurdle");
            instance.StartCoroutine("Hurdle");
        }
    }

    /// <summary>
    /// Waits half a second, then holds the jump open for 0.1 s, which gives a short hop.
    /// </summary>
    IEnumerator Mine()
    {
        yield return new WaitForSeconds(0.5f);

        StartCoroutine(JumpTime(0.1f));
    }

    IEnumerator PoweredLaser()
    {
        FireArrow();

        yield return 0;
    }

    IEnumerator DBox()
    {
        FireArrow();

        yield return 0;
    }

    /// <summary>
    /// Waits 0.3 s, then holds the jump open for 0.3 s, three times as long as Mine, so the arc
    /// rises further before it falls.
    /// </summary>
    IEnumerator Hurdle()
    {
        yield return new WaitForSeconds(0.3f);

        StartCoroutine(JumpTime(0.3f));
    }

    /// <summary>
    /// The launch vector is fixed: (2, 1.25) scaled by 6 and 18 gives a velocity of (12, 22.5), and
    /// the arrow spawns at the archer's position with no rotation.
    /// </summary>
    void FireArrow()
    {
        Vector2 addForce = new Vector2(2.0f, 1.25f);

        arrow = Instantiate(projectile, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
        arrow.GetComponent<Rigidbody2D>().velocity = new Vector2(addForce.x * 6, addForce.y * 18);

        bowFire.Play();
    }

    /// <summary>
    /// If the y 5 ceiling already closed the window, the closing call after the delay does nothing,
    /// because jumping is already false.
    /// </summary>
    public IEnumerator JumpTime(float jumpTime)
    {
        JumpingTrue();
        yield return new WaitForSeconds(jumpTime);
        JumpingFalse();
    }

    /// <summary>
    /// The sound, the dust and Jump1 play only when a jump is allowed, but the flags are set either
    /// way; clearing canJump blocks another jump until JumpingFalse restores it.
    /// </summary>
    public void JumpingTrue()
    {
        if (canJump == true)
        {
            jumpSound.Play();
            Instantiate(dustCloud, new Vector2(dCloudSpawn.transform.position.x, 1.9f), Quaternion.identity);
            anim.Play("Jump1");
        }

        jumping = true;
        inAir = true;
        canJump = false;
    }

    /// <summary>
    /// Ignored when no jump is open, so the ceiling check and JumpTime can both call it without
    /// playing Jump3 twice.
    /// </summary>
    public void JumpingFalse()
    {
        if (jumping == true)
        {
            anim.Play("Jump3");
            jumping = false;
            canJump = true;
            inAir = false;
        }
    }
       
    void FixedUpdate()
    {
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
        anim.SetBool("Grounded", grounded);
        anim.SetBool("Running", running);
    }

    /// <summary>
    /// For the first second after load, running and canJump keep their starting values; after that,
    /// all three flags are set true.
    /// </summary>
    IEnumerator BeginGame()
    {
        yield return new WaitForSeconds(1f);

        running = true;
        canJump = true;
        canFire = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PowerJar")
        {
            Destroy(other.transform.gameObject);
            pJarSound.Play();
        }
    }

    /// <summary>
    /// Each contact with a Ground-tagged collider spawns dust under dCloudSpawn at the fixed height
    /// 1.9 and plays the landing sound.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            Instantiate(dustCloud, new Vector2(dCloudSpawn.transform.position.x, 1.9f), Quaternion.identity);

            AudioController.land.Play();
        }
    }
}
