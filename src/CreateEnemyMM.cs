/*
 * Spawns obstacles, targets and jars for a separate scene using the same lock-flag coroutine
 * pattern. Update starts CreateObstacle and CreateTarget when their flags are clear and the player
 * is running, and each coroutine clears its flag after its wait. There is no boss, tutorial or
 * warp check and no power-ups, and difficulty comes only from the stored setting.
 */
using UnityEngine;
using System.Collections;
public class CreateEnemyMM : MonoBehaviour
{

    /// <summary>
    /// Starts true so Update spawns nothing until Start clears it.
    /// </summary>
    private bool enemyExists = true;
    public GameObject obstacleJump, slideObstacle, hurdle, bomber, target, powerJar, poweredLaser;
    float obstacle;
    int jarHeight;
    private bool targetExists;
    private bool propExists;
    private bool jarExists;
    private ArcherController player;
    private Score scoreScript;

    private float points;
	private float difficulty;
    private float obmin = 1f;
    private float obmax = 1.3f;
    private float targetHeight = 2.75f;
    private int addObs = 1;
    // Use this for initialization
    void Start()
    {
		difficulty = PersistentData.instance.difficulty;
        player = GameObject.Find("Player").GetComponent<ArcherController>();
        enemyExists = false;
        scoreScript = GameObject.Find("Score").GetComponent<Score>();
    }

    void Update()
    {
        points = scoreScript.points;
        // Only the player's death stops spawning here; the bands below still update every frame.
        if (!player.dead)
        {
            if (!enemyExists && player.running)//Don't spawn obstacles unless player is running
            {
                enemyExists = true;
                StartCoroutine("CreateObstacle");
            }
            if (!targetExists && player.running)
            {
                targetExists = true;
                StartCoroutine("CreateTarget");
            }
        }
        //Making the game harder as the distance increases
        if (points > 1500 && points < 5000)
        {
            // Uses the same bands as the main spawner but with gaps 0.1 s longer; for example,
            // difficulty 1 at 2000 points gives 1.6-1.7 s with types 1-2 only.
            addObs = 3;
            obmin = 1.8f-(.2f*difficulty);
            obmax = 1.9f-(.2f*difficulty);
        }
        if (points > 5000 && points < 10000)
        {
            addObs = 4;
            obmin = 1.8f - (.2f * difficulty);
            obmax = 1.9f - (.2f * difficulty);
        }
        if (points > 10000 && points < 15000)
        {
            addObs = 5;
            obmin = 1.8f - (.2f * difficulty);
            obmax = 1.9f - (.2f * difficulty);
        }
        if (points > 15000 && points < 20000)
        {
            addObs = 5;
            obmin = 1.7f - (.2f * difficulty);
            obmax = 1.8f - (.2f * difficulty);
        }
        if (points > 20000 && points < 25000)
        {
            addObs = 5;
            obmin = 1.6f - (.2f * difficulty);
            obmax = 1.7f - (.2f * difficulty);
        }
        if (points > 25000 && points < 30000)
        {
            addObs = 5;
            obmin = 1.5f - (.2f * difficulty);
            obmax = 1.6f - (.2f * difficulty);
        }
        if (points > 30000 && points < 40000)
        {
            addObs = 5;
            obmin = 1.4f - (.2f * difficulty);
            obmax = 1.5f - (.2f * difficulty);
        }
        if (points > 40000)
        {
            addObs = 5;
            obmin = 1.3f - (.2f * difficulty);
            obmax = 1.4f - (.2f * difficulty);
        }
        
    }
    IEnumerator CreateObstacle()
    {
        // The integer Range excludes addObs, so below 1500 points only type 1 appears.
        obstacle = Random.Range(1, addObs);
        if (obstacle == 1)
        {
            Instantiate(obstacleJump, new Vector2(transform.position.x, 2.26f), Quaternion.identity);

        }
        if (obstacle == 2)
        {
            Instantiate(slideObstacle, new Vector2(transform.position.x, 1.54f), Quaternion.identity);
        }
        if (obstacle == 3)
        {
            // Hurdles add 0.3 s in total to this cycle.
            yield return new WaitForSeconds(0.15f);
            Instantiate(hurdle, new Vector2(transform.position.x, Random.Range(3.5f, 5.5f)), Quaternion.identity);
            yield return new WaitForSeconds(0.15f);

        }
        if (obstacle == 4)
        {
            Instantiate(poweredLaser, new Vector2(transform.position.x, Random.Range(4.5f, 6f)), Quaternion.identity);
        }

        // Jars follow only jump or slide obstacles, never hurdles or lasers.
        if (obstacle < 3 && !jarExists)//Don't spawn barrel immediately after target due to overlapping hit boxes
        {
            jarExists = true;
            StartCoroutine("CreateJar");
        }

        yield return new WaitForSeconds(Random.Range(obmin, obmax));// Determines frequency 
        enemyExists = false;
    }
    IEnumerator CreateTarget()
    {
        yield return new WaitForSeconds(Random.Range(1.5f, 3f)); //Delay to allow for player to start running again
        // Targets sit 4 to 5.75 units above the spawner, a lower ceiling than the main spawner's
        // 6.5.
        targetHeight = Random.Range(4f, 5.75f);
        Instantiate(target, new Vector3(transform.position.x, transform.position.y + targetHeight, transform.position.z), Quaternion.identity);
        targetExists = false;
    }
    IEnumerator CreateJar()
    {
        yield return new WaitForSeconds(obmin/2);
        // Integer Range(0,2) gives 0 or 1: a coin flip between ground height 2.26 and one unit
        // above the spawner.
        jarHeight = Random.Range(0, 2);
        if (jarHeight == 0)
        {
            Instantiate(powerJar, new Vector2(transform.position.x, 2.26f), Quaternion.identity); //PowerJar may not appear in air!!
        }
        else
        {
            Instantiate(powerJar, new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity);
        }
        // A long 15-20 s cooldown keeps jars rare here.
        yield return new WaitForSeconds(Random.Range(15f, 20f));
        jarExists = false;
    }

}
