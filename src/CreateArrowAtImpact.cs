/*
 * Controls a flying arrow from launch to landing. Each frame, Update turns the sprite to match the
 * flight, either along the velocity or in a steady spin chosen by rotType, and sets the target
 * bonus from the player's boss level. Trigger overlaps do the rest. A target hit adds score and
 * diamonds, scaled by a per-arrow multiplier that also reports achievements. Tagged pickups start
 * power-ups and are consumed, a bomb mirrors the horizontal velocity, and the ground leaves a
 * stuck copy of the arrow, refunds an arrow up to three, and removes this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateArrowAtImpact : MonoBehaviour {
    private Animator mnAnim;
    private AudioSource sound;
    public GameObject arrow;
    public GameObject arrowDust;
    private PauseGame pause;
    private showBonusPoints ui;
    private Score bonusPoints;
    private float rotation;
    private float vX;
    private float vY;
    private Vector3 pos;
    private GameObject newArrow;
    public int currentBonus;
    private ArcherController player;
    /// <summary>
    /// Picks how the arrow turns in flight (0 or 2 follow the velocity; 1, 3 or 4 spin) and how the
    /// landed copy is rotated. Any other value leaves the rotation unchanged.
    /// </summary>
    public int rotType;
    private float spin;
    /// <summary>
    /// Starts at 1 and rises by one for each target this arrow hits. It is kept per arrow and is
    /// not reset during the flight.
    /// </summary>
    private int multiplier;
    /// <summary>
    /// This is a running total for this arrow, not a per-hit amount: each target adds its share to
    /// it, and then the whole total is added to the score again.
    /// </summary>
    private int addPoints;

    void Start()
    {
        multiplier = 1;
        player = GameObject.Find("Player").GetComponent<ArcherController>();
        newArrow = gameObject;
        sound = GetComponent<AudioSource>();

        pause = GameObject.Find("UIManager").GetComponent<PauseGame>();
        ui = FindObjectOfType<showBonusPoints>();
        mnAnim = GameObject.Find("Menu").GetComponent<Animator>();

		bonusPoints = GameObject.Find ("Score").GetComponent<Score> ();
		// This is only a starting value, because Update overwrites it every frame: at boss level 2
		// it becomes 500 + 250 x 2 = 1000.
		currentBonus = 1000;
    }

    void Update() {
        vX = newArrow.GetComponent<Rigidbody2D>().velocity.x;
        vY = newArrow.GetComponent<Rigidbody2D>().velocity.y;
        pos = newArrow.transform.position;

        //Rotation Type for arrow movement, needed to create illusion of realistic arrow movement when neither limited to x,z coordinate systems
        if (rotType == 0 || rotType == 2) {
            // Atan alone covers only -90 to 90 degrees, so leftward flight adds pi. Velocity (12,
            // 12) gives 0.785 rad, about 45 degrees; (-12, 12) gives 3.14 - 0.785 = 2.355, about
            // 135 degrees.
            if (vX >= 0)
                rotation = Mathf.Atan(vY / vX);
            else
                rotation = 3.14f + Mathf.Atan(vY / vX);
        }
        else if (rotType == 1 || rotType == 3 || rotType == 4) {
            // Spins clockwise at 10 radians, about 573 degrees, per second, whatever the flight
            // path.
            spin -= 10 * Time.deltaTime;
            rotation = spin;
        }

        // Converts radians to degrees using 3.14 for pi, the same constant added above.
        newArrow.transform.localEulerAngles = new Vector3(0, 0, rotation * 180 / 3.14f);
        //Increasing bonus points per level
        currentBonus = 500 + (250 * player.currentBossLevel);
    }

    //OnTriggerEnter2D enables the arrow to overlap through the stuff that it hits
    void OnTriggerEnter2D(Collider2D hitObject) {
        //Non-Bullseye target, grants bonus points and better multiplier progress
        if (hitObject.tag == "Target") {
            // Example with currentBonus 500: the first target adds 500 x 1 squared, so the score
            // rises 500. The second adds 500 x 4 = 2000, which makes addPoints 2500, and the score
            // rises 2500 more, for 3000 in all.
            addPoints += currentBonus * (multiplier * multiplier);
            bonusPoints.points += addPoints;
            // Diamonds per target double from 5 to 10 while the double-diamond flag is set.
            if (PersistentData.instance.doubleDiamActive == true)
                pause.pJarCount += 10;
            else
                pause.pJarCount += 5;

            // The popup shows the running total for this arrow, not just this hit's share.
            ui.NonBullseyePop(addPoints);
            mnAnim.Play("bns_pnts", -1, 0f);
            // Incremented after scoring, so the checks below see one more than the number of
            // targets hit: 3 after two targets, up to 6 after five.
            ++multiplier;
            //Multiplier and associated achievements
            if (multiplier == 3) {
                // The ID depends on the platform, and on platforms other than iOS and Android it
                // stays empty. Progress is reported at 100 percent only for a signed-in user, and
                // the callback only logs the outcome.
                string achieveReward = "";
                if (Application.platform == RuntimePlatform.IPhonePlayer) {
                    achieveReward = "ACHIEVEMENT_ID_PLACEHOLDER_1";
                } else if (Application.platform == RuntimePlatform.Android) {
                    achieveReward = "2_birds";
                }

                if (Social.localUser.authenticated) {
                    Social.ReportProgress (achieveReward, 100f, (bool success) => {
                        if (success) {
                            Debug.Log ("Success");
                        } else {
                            Debug.Log ("Failed");
                        }
                    });
                }
            }
            // Same reporting pattern, reached after three targets hit by one arrow.
            if (multiplier == 4) {
                string achieveReward = "";
                if (Application.platform == RuntimePlatform.IPhonePlayer) {
                    achieveReward = "ACHIEVEMENT_ID_PLACEHOLDER_2";
                } else if (Application.platform == RuntimePlatform.Android) {
                    achieveReward = "triplet";
                }

                if (Social.localUser.authenticated) {
                    Social.ReportProgress (achieveReward, 100f, (bool success) => {
                        if (success) {
                            Debug.Log ("Success");
                        } else {
                            Debug.Log ("Failed");
                        }
                    });
                }
            }
            // Same reporting pattern, reached after four targets hit by one arrow.
            if (multiplier == 5) {
                string achieveReward = "";
                if (Application.platform == RuntimePlatform.IPhonePlayer) {
                    achieveReward = "ACHIEVEMENT_ID_PLACEHOLDER_3";
                } else if (Application.platform == RuntimePlatform.Android) {
                    achieveReward = "4_banger";
                }

                if (Social.localUser.authenticated) {
                    Social.ReportProgress (achieveReward, 100f, (bool success) => {
                        if (success) {
                            Debug.Log ("Success");
                        } else {
                            Debug.Log ("Failed");
                        }
                    });
                }
            }
            // Same reporting pattern, reached after five targets hit by one arrow.
            if (multiplier == 6) {
                string achieveReward = "";
                if (Application.platform == RuntimePlatform.IPhonePlayer) {
                    achieveReward = "ACHIEVEMENT_ID_PLACEHOLDER_4";
                } else if (Application.platform == RuntimePlatform.Android) {
                    achieveReward = "penta_rekt";
                }

                if (Social.localUser.authenticated) {
                    Social.ReportProgress (achieveReward, 100f, (bool success) => {
                        if (success) {
                            Debug.Log ("Success");
                        } else {
                            Debug.Log ("Failed");
                        }
                    });
                }
            }
        }

        //Shield bubble
        if (hitObject.tag == "Shield") {
            // Each pickup starts its power-up, plays the player's power-up sound, and is then
            // destroyed.
            StartCoroutine(PowerUpController.instance.ShieldOn());
            ArcherController.instance.PowerUpSoundStart();
            Destroy(hitObject.gameObject);
        }

        //Triple Arrows
        if (hitObject.tag == "TriArrows") {
            PowerUpController.instance.TriArrows();
            ArcherController.instance.PowerUpSoundStart();
            Destroy(hitObject.gameObject);
        }

        //Warp Player to next level during arrow flight to sooth player impatience
        if (hitObject.tag == "Warp") {
            PowerUpController.instance.Dash();
            ArcherController.instance.PowerUpSoundStart();
            Destroy(hitObject.gameObject);
        }

        //Turn off deadly lasers for certain seconds
        if (hitObject.tag == "LasersOff") {
            PowerUpController.instance.LasersOff();
            ArcherController.instance.PowerUpSoundStart();
            Destroy(hitObject.gameObject);
        }

        //250 diamonds
        if (hitObject.tag == "250Diam") {
            // Adds a flat 250 to the same diamond counter that target hits use, with no
            // double-diamond check.
            pause.pJarCount += 250;
            ArcherController.instance.PowerUpSoundStart();
            Destroy(hitObject.gameObject);
        }

        if (hitObject.tag == "Ground")
        {
            // The stuck copy is placed just ahead of the impact at height 1.8. Types 0 and 1 keep
            // the angle the arrow had on impact, 2 and 4 stand upright, and 3 uses a fixed 315
            // degrees.
            if (rotType == 0 || rotType == 1) {
                Instantiate(arrow, new Vector2(pos.x + .1f, 1.8f), transform.rotation);
            }
            else if (rotType == 2 || rotType == 4) {
                Instantiate(arrow, new Vector2(pos.x + .1f, 1.8f), Quaternion.identity);
            }
            else if (rotType == 3) {
				Instantiate(arrow, new Vector2(pos.x + .1f, 1.8f), Quaternion.Euler(new Vector3(0f, 0f, 45f + 270f)));
            }
            Instantiate(arrowDust, new Vector2(pos.x + .1f, 1.87f), Quaternion.identity);
            // Refunds the spent arrow but never past three, then calls ArrowCount on the player
            // after the change.
            if (ArcherController.instance.arrowCount < 3) {
                ArcherController.instance.arrowCount += 1;
                ArcherController.instance.ArrowCount ();
            }

            // Destroy takes effect at the end of the frame, so the landing sound on the next line
            // still plays.
            Destroy(gameObject);
            AudioController.arrowLand.Play ();
        }

        //Arrow ricochet
        if (hitObject.tag == "HitBomb") {
            // Only the horizontal part is reversed, so the arrow flies back while keeping its rise
            // or fall. With rotType 0 or 2, the next Update turns it to face the new direction.
            Rigidbody2D temp = newArrow.GetComponent<Rigidbody2D>();
            temp.velocity = new Vector2(temp.velocity.x * -1, temp.velocity.y);
        }
    }
}
