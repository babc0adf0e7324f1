/*
 * Runs the tutorial scene as a scripted sequence. A phone graphic grows and shrinks, a tap
 * animation shows how to jump, then mine, laser and PLaser obstacles are spawned one at a time.
 * BeginGame sets the order and waits on static flags that other scripts and the helper coroutines
 * set. Several helpers freeze play with Time.timeScale until the player responds. After the last
 * obstacle the tutorial flag is cleared, data is saved and scene 2 is loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutUIManager : MonoBehaviour 
{
    public static AudioSource song;
	TutorialCreateEnemy tutController;
	string str;

	SpriteRenderer blackscreen;

	Animator blckScrnAnim, handAnim;
    static Animator imagePop;

	Button next;
	Slider healthBar, timeBar;
    static Text text1;
    static SpriteRenderer rightImage;
    static SpriteRenderer leftImage;
    TutorialCreateEnemy createEnemy;

    GameObject hand, phone, jumpChecker;

    int difficulty;

    /// <summary>
    /// Public and static so other tutorial scripts can raise these flags. Static values outlive a
    /// scene load, which is why Start resets them.
    /// </summary>
    public static bool nextObstacle, jumpCheck, hitTarget, firedArrow;
    static bool nextSlide, completeText;

	// Use this for initialization
	void Start () 
	{
        difficulty = PersistentData.instance.difficulty;
		tutController = GameObject.Find ("Obstacle").GetComponent<TutorialCreateEnemy> ();
		nextObstacle = false;
        jumpCheck = false;
        firedArrow = false;
        hand = GameObject.Find("Hand");
        phone = GameObject.Find("Phone");
        jumpChecker = GameObject.Find("jumpChecker");
		hitTarget = false;
		createEnemy = GameObject.Find ("Obstacle").GetComponent<TutorialCreateEnemy> ();
        imagePop = GameObject.Find("Canvas").GetComponent<Animator>();
        rightImage = GameObject.Find("Right").GetComponent<SpriteRenderer>();
        leftImage = GameObject.Find("Left").GetComponent<SpriteRenderer>();
        AudioController.song3.Play();
        StartCoroutine("BeginGame");
	}

    public IEnumerator BeginGame()
    {
        yield return new WaitForSeconds(1);
        phone.GetComponent<SpriteRenderer>().enabled = true;
        // Grows by 3 scale units per second, so from 0 it needs about 1.33 seconds (4 / 3) before
        // the clamp below.
        while (phone.transform.localScale.x < 4)
        {
            phone.transform.localScale = new Vector2(phone.transform.localScale.x + 3 * Time.deltaTime, phone.transform.localScale.y + 3 * Time.deltaTime);
            yield return 0;
        }
        phone.transform.localScale = new Vector2(4, 4);
		yield return new WaitForSeconds (2);
        while (phone.transform.localScale.x > 0)
        {
            phone.transform.localScale = new Vector2(phone.transform.localScale.x - 3 * Time.deltaTime, phone.transform.localScale.y - 3 * Time.deltaTime);
            yield return 0;
        }
        phone.transform.localScale = new Vector2(0, 0);
        phone.GetComponent<SpriteRenderer>().enabled = false;
        StartCoroutine("ShowJump");

        // ShowJump clears jumpCheck when its demo ends, so this waits until another script sets
        // it.
        while (!jumpCheck)
        {
            yield return 0;
        }
        jumpChecker.GetComponent<BoxCollider2D>().enabled = false;
        TutorialArcherController.canJump = false;

        tutController.CreateMine();
        // Each step waits for nextObstacle and clears it before spawning the next one; a flag left
        // set would skip a step.
        while (!nextObstacle)
        {
            yield return 0;
        }
        nextObstacle = false;
        tutController.CreateLaser();
        while (!nextObstacle)
        {
            yield return 0;
        }
        nextObstacle = false;
        tutController.CreatePLaser();
        while (!nextObstacle)
        {
            yield return 0;
        }
        // Cleared before SaveGameData so the saved data records the tutorial as done.
        PersistentData.instance.tutorial = false;
        PersistentData.instance.SaveGameData(difficulty);
        LoadingScreenManager.LoadScene(2);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // A TutMine trigger starts ShowMine, which later releases BeginGame's wait on
        // nextObstacle.
        if(coll.tag == "TutMine")
        {
            StartCoroutine("ShowMine");
        }
        if (coll.tag == "TutLaser")
        {
        }
        if (coll.tag == "TutPLaser")
        {
        }
        if (coll.tag == "TutGate")
        {
        }
    }

	public IEnumerator AnimateText( string strComplete )
	{
        // Time is frozen while the text types, so each letter waits in real time; a tap that sets
        // completeText shows the rest at once.
        Time.timeScale = 0;
        completeText = false;
		int i = 0;
		str = string.Empty;
		while( i < strComplete.Length )
        {
            if (completeText)
            {
                str = strComplete;
                i = strComplete.Length;
                text1.text = str;
            }
            else
            {
                str += strComplete[i++];
                text1.text = str;
                yield return new WaitForSecondsRealtime(0.01f);
            }
		}
        completeText = true;
	}
	
	/// <summary>
	/// Two-stage tap: while text is still typing, a tap only completes it; once it is complete, a
	/// tap unfreezes time. nextSlide is raised either way.
	/// </summary>
	public void GoToNextSlide(){
        if (!completeText)
        {
            completeText = true;
        }
        else
        {
            Time.timeScale = 1;
        }
        nextSlide = true;
	}

    IEnumerator ShowMine()
    {
        // Play stays frozen until the jump flag is set, then resumes, and nextObstacle lets
        // BeginGame spawn the next obstacle.
        Time.timeScale = 0;
        rightImage.enabled = true;
        rightImage.transform.localScale = new Vector2(2, 2);
        while (!TutorialArcherController.jButDown)
        {
            yield return 0;
        }
        rightImage.enabled = false;
        Time.timeScale = 1;
        nextObstacle = true;
    }

    /// <summary>
    /// Shows a scripted press: the hint image drops to scale 2 while jButDown is set and returns to
    /// 3 on release, first for a 0.1 second tap, then for a 1 second hold.
    /// </summary>
    IEnumerator ShowJump()
    {
        rightImage.GetComponent<SpriteRenderer>().enabled = true;
        rightImage.transform.localScale = new Vector2(2, 2);
        TutorialArcherController.jButDown = true;
        yield return new WaitForSeconds(0.1f);
        TutorialArcherController.jButDown = false;
        rightImage.transform.localScale = new Vector2(3, 3);
        yield return new WaitForSeconds(0.5f);
        rightImage.transform.localScale = new Vector2(2, 2);
        TutorialArcherController.jButDown = true;
        yield return new WaitForSeconds(1);
        TutorialArcherController.jButDown = false;
        rightImage.transform.localScale = new Vector2(3, 3);
        yield return new WaitForSeconds(0.5f);
        rightImage.GetComponent<SpriteRenderer>().enabled = false;
        nextSlide = true;
        jumpChecker.GetComponent<BoxCollider2D>().enabled = true;
        TutorialArcherController.canJump = true;
        jumpCheck = false;
        
    }

    /// <summary>
    /// Slides the left hint image down and left at one unit per second until y reaches 0, then
    /// snaps it to (3, 3). firedArrow is checked only after each full slide.
    /// </summary>
    IEnumerator ShowFire()
    {
        leftImage.enabled = true;
        leftImage.transform.localScale = new Vector2(2, 2);
        while (!firedArrow)
        {
            while(leftImage.transform.position.y > 0)
            {
                leftImage.transform.position = new Vector2(leftImage.transform.position.x - 1 * Time.deltaTime, leftImage.transform.position.y - 1 * Time.deltaTime);
                yield return 0;
            }
            leftImage.transform.position = new Vector2(3, 3);
            yield return 0;
        }
    }
}
