/*
 * Drives a boss drone that turns back beyond x 7.5 and 15 and y 5 and 7.5, stops to fire a laser
 * as it passes x 7.5, and dies after three projectile hits. Update accelerates it toward its
 * limits and opens the firing window. FireLaser freezes movement through notFiring and restores
 * the saved speeds afterwards. OnTriggerEnter2D counts hits and runs Blink for a spell of immunity
 * through canHit. On the last hit it explodes, clears the boss's droneExists flag and destroys the
 * drone.
 */
using UnityEngine;
using System.Collections;

public class DroneController : MonoBehaviour 
{
    //DESCRIPTION: This script controls the behavior of the drone in boss level 2

    public GameObject explosion;

    //Attached GameObjects
    private Animator anim;
    private Animator laserAnim;
    private BoxCollider2D hitBox;
    private BoxCollider2D hurtBox;
    private SpriteRenderer rend;
    private SpriteRenderer healthBar;

    public Sprite bar1;
    public Sprite bar2;
    public Sprite bar3;

    //Shooting variables
    private int shotsFired;
    private BossLevel1Script boss;

    //Health/Collision/Movement variables
    private int health = 3;
    private int dir = -1;
    private int  vertDir = 1;
    private bool notFiring = true;
    private bool canHit;

    private float moveSpeedX;
    private float moveSpeedY;

    // Use this for initialization
    void Start () 
	{
        anim = gameObject.GetComponent<Animator>();
        rend = gameObject.GetComponent<SpriteRenderer>();
        laserAnim = gameObject.transform.FindChild("LaserBeam").GetComponent<Animator>();
        hurtBox = gameObject.transform.FindChild("HurtBox").GetComponent<BoxCollider2D>();
        hitBox = gameObject.transform.FindChild("HitBox").GetComponent<BoxCollider2D>();

        StartCoroutine("ChangeVertDir");
        boss = GameObject.FindWithTag("Boss").GetComponent<BossLevel1Script>();
        healthBar = gameObject.transform.FindChild("DroneHealth").GetComponent<SpriteRenderer>();
        canHit = true;
    }

    void Update()
    {
        //Left/Right Movement
        if (transform.position.x < 7.5 && notFiring && moveSpeedX < 2f)
        {
            // Accelerates at 3 units per second squared up to a speed of 2. Between x 7.5 and 15
            // the speed is left as it is, so the drone coasts across and turns back past either
            // edge.
            moveSpeedX += 3f * Time.deltaTime;
        }

        else if (transform.position.x > 15f && notFiring && moveSpeedX > -2f)
        {
            moveSpeedX -= 3f * Time.deltaTime;
        }

        //Up/Down Movement
        if (transform.position.y > 7.5f)
        {
            // These bounds override the random flips from ChangeVertDir, keeping the drone near y
            // 5 to 7.5 apart from overshoot while it slows.
            vertDir = -1;
        }
        else if (transform.position.y < 5f)
        {
            vertDir = 1;
        }

        if (vertDir == 1 && moveSpeedY < 2f && notFiring)
        {
            moveSpeedY += 3f * Time.deltaTime;
        }

        if (vertDir == -1 && moveSpeedY > -2f && notFiring)
        {
            moveSpeedY -= 3f * Time.deltaTime;
        }

        transform.position = new Vector2(transform.position.x + moveSpeedX * Time.deltaTime, transform.position.y + moveSpeedY * Time.deltaTime);

        //Fire laser if near middle of screen
        if (transform.position.x > 7.4f)
        {
            // Fires once per pass through x 7.4 to 7.6; shotsFired blocks a second shot until the
            // drone has gone past x 8.
            if (transform.position.x < 7.6f && notFiring && shotsFired < 1)
            {
                StartCoroutine("FireLaser");
            }
        }

        //Reset shots fired once past the middle
        if (transform.position.x > 8f)
        {
            shotsFired = 0;
        }
    }
    
    //Randomly change vertical direction
    private IEnumerator ChangeVertDir()
    {
        // The integer overload gives 0, 1 or 2, so the direction flips after a whole number of
        // seconds, sometimes at once.
        yield return new WaitForSeconds(Random.Range(0, 3));

        if (vertDir == 1)
        {
            vertDir = -1;
        }

        else
        {
            vertDir = 1;
        }

        StartCoroutine("ChangeVertDir");
    }

    //Fire Laser
    private IEnumerator FireLaser()
    {
        // Speeds are kept so the drone resumes the same drift after firing.
        float xSpeed = moveSpeedX;
        float ySpeed = moveSpeedY;

        //Stop movement and set images
        shotsFired++;

        moveSpeedX = 0f;
        moveSpeedY = 0f;
        notFiring = false;

        anim.Play("FireSequence");
        AudioController.droneCharge.Play();

        // Charge time: the laser fires 1.5 seconds after the sequence starts.
        yield return new WaitForSeconds(1.5f);

        laserAnim.Play("Fire");
        AudioController.droneFire.Play();
        AudioController.bossAttack.Play();

        hitBox.size = new Vector2(0f, 0.1f);
        hitBox.enabled = true;

        //Expand hit box
        while (hitBox.size.x < 8f)
        {
            // Grows at 80 units per second from 0 to 8, about 0.1 seconds, so the hit box widens
            // over a few frames rather than appearing at full size.
            hitBox.size = new Vector2(hitBox.size.x + (80f * Time.deltaTime), hitBox.size.y);
            yield return 0;
        }

        // The full-size hit box stays on for a further 0.143 seconds before being turned off.
        yield return new WaitForSeconds(0.143f);

        hitBox.enabled = false;

        anim.Play("Idle");

        notFiring = true;

        //Restore movement
        moveSpeedX = xSpeed;
        moveSpeedY = ySpeed;
    }

    //Collision detection
    void OnTriggerEnter2D (Collider2D coll)
    {
        // canHit is false during Blink and after death, so hits in those spells are ignored.
        if (coll.tag == "Projectile" && canHit == true)
        {
            health--;

            if (health == 3)
            {
                healthBar.sprite = bar3;
            }

            else if (health == 2)
            {
                healthBar.sprite = bar2;
            }

            else if(health == 1) 
            {
                healthBar.sprite = bar1;
            }

            if (health == 0)
            {
                canHit = false;
                rend.enabled = false;
                healthBar.enabled = false;
				StartCoroutine (setCameraSize.Shake (0.15f, 0.15f, 1));
                AudioController.explosion.Play();
                Instantiate(explosion, transform.position, Quaternion.identity);
                boss.droneExists = false;
                
                // The drone is removed 0.33 s later, giving the explosion time first.
                StartCoroutine(DelayedDestroy());
            }

            else
            {
                // Stopping by name first means a running Blink is restarted rather than doubled.
                StopCoroutine("Blink");
                StartCoroutine("Blink");
            }
        }
    }

    //Destroy after a short delay
    private IEnumerator DelayedDestroy()
    {
        yield return new WaitForSeconds(0.33f);
        Destroy(gameObject);
    }

    //Blink on and off briefly
    private IEnumerator Blink()
    {
		StartCoroutine (setCameraSize.Shake (0.1f, 0.1f, 1));

        // Three off-and-on cycles of 0.3 seconds give 1.8 seconds without damage.
        canHit = false;
        AudioController.bossHurt.Play();
        rend.enabled = false;

        yield return new WaitForSeconds(0.3f);

        rend.enabled = true;

        yield return new WaitForSeconds(0.3f);

        rend.enabled = false;

        yield return new WaitForSeconds(0.3f);

        rend.enabled = true;

        yield return new WaitForSeconds(0.3f);

        rend.enabled = false;

        yield return new WaitForSeconds(0.3f);

        rend.enabled = true;

        yield return new WaitForSeconds(0.3f);

        canHit = true;
    }
}
