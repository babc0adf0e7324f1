/*
 * Spawns the running level's obstacles, shooting targets, power-up pickups and jars at this
 * object's x position. Update starts one CreateObstacle and one CreateTarget coroutine at a time.
 * The enemyExists and targetExists flags act as locks that each coroutine clears when its wait
 * ends, and CreateObstacle in turn starts CreateJar under the jarExists lock. Update also
 * re-derives the obstacle pool size and spawn gap from the score every frame, while PowerUpTimer
 * decides whether the next target becomes a power-up. CreateSetObstacle lets other code spawn a
 * chosen piece directly.
 */
using UnityEngine;
using System.Collections;
public class CreateEnemy : MonoBehaviour
{

    /// <summary>
    /// Starts true so nothing spawns before Start has fetched the player and score; Start clears
    /// it.
    /// </summary>
    private bool enemyExists = true;
    public GameObject obstacleJump, slideObstacle, hurdle, bomber, target, powerJar, poweredLaser, shield, triArrow, laserOff, speedWarp, magnet;
    float obstacle;
    int jarHeight;
    bool targetExists;
    bool propExists;
    bool jarExists;
    bool powerUp;
    private ArcherController player;
    private Score scoreScript;

    private float points;
    private float difficulty;
    private float obmin = 1f;
    private float obmax = 1.3f;
    private float targetHeight = 2.75f;
    private int addObs = 1;
    /// <summary>
    /// Counts the score-based difficulty bumps already applied, so each of the four thresholds in
    /// Update raises difficulty at most once.
    /// </summary>
    private int diffAdj;
    // Use this for initialization
    void Start()
    {
        // Each difficulty level takes 0.2 s off both ends of the spawn gap in the bands set in
        // Update.
        difficulty = PersistentData.instance.difficulty;
        player = GameObject.Find("Player").GetComponent<ArcherController>();
        enemyExists = false;
        scoreScript = GameObject.Find("Score").GetComponent<Score>();
        // PowerUpTimer begins by setting powerUp false, so the first power-up can only replace a
        // target after 30 seconds.
        StartCoroutine("PowerUpTimer");
       


    }

    void Update()
    {
        points = scoreScript.points;
        // No random spawning during death, the tutorial, a boss fight or warp speed; the
        // difficulty bands below still update regardless.
        if (!player.dead && !ArcherController.tutorial && !player.bossExists && !PowerUpController.warpSpeed)
        {
            if (!enemyExists && player.running)//Don't spawn obstacles unless player is running
            {
                enemyExists = true;
                // The flag is set before the coroutine starts so later frames don't start a second
                // copy while this one waits.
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
            // addObs is the exclusive upper bound of the integer Random.Range in CreateObstacle: 3
            // allows types 1-2, 4 adds hurdles, 5 adds powered lasers. Below 1500 points the
            // initial values give only jump obstacles with a 1-1.3 s gap. Example: difficulty 2 at
            // 3000 points gives a gap of 1.3-1.4 s.
            addObs = 3;
            obmin = 1.7f-(.2f*difficulty);
            obmax = 1.8f-(.2f*difficulty);
        }
        if (points > 5000 && points < 10000)
        {
            addObs = 4;
            obmin = 1.7f - (.2f * difficulty);
            obmax = 1.8f - (.2f * difficulty);
        }
        if (points > 10000 && points < 15000)
        {
            addObs = 5;
            obmin = 1.7f - (.2f * difficulty);
            obmax = 1.8f - (.2f * difficulty);
        }
        if (points > 15000 && points < 20000)
        {
            addObs = 5;
            // From 15000 points each band takes another 0.1 s off the gap, reaching 1.2-1.3 s
            // before difficulty above 40000 points.
            obmin = 1.6f - (.2f * difficulty);
            obmax = 1.7f - (.2f * difficulty);
        }
        if (points > 20000 && points < 25000)
        {
            addObs = 5;
            obmin = 1.5f - (.2f * difficulty);
            obmax = 1.6f - (.2f * difficulty);
        }
        if (points > 25000 && points < 30000)
        {
            addObs = 5;
            obmin = 1.4f - (.2f * difficulty);
            obmax = 1.5f - (.2f * difficulty);
        }
        if (points > 30000 && points < 40000)
        {
            addObs = 5;
            obmin = 1.3f - (.2f * difficulty);
            obmax = 1.4f - (.2f * difficulty);
        }
        if (points > 40000)
        {
            addObs = 5;
            obmin = 1.2f - (.2f * difficulty);
            obmax = 1.3f - (.2f * difficulty);
        }
        // Extra difficulty steps come at 250k, 750k, 1.5M and 3M points, capped at 4, and diffAdj
        // lets each step apply only once. Starting at difficulty 3, only the 250k step applies,
        // raising it to 4 and giving a 40000+ gap of 0.4-0.5 s.
        if(points > 250000 && difficulty < 4 && diffAdj <1)
        {
            difficulty += 1;
            diffAdj += 1;
        }
        if (points > 750000 && difficulty < 4 && diffAdj < 2)
        {
            difficulty += 1;
            diffAdj += 1;
        }
        if (points > 1500000 && difficulty < 4 && diffAdj < 3)
        {
            difficulty += 1;
            diffAdj += 1;
        }
        if (points > 3000000 && difficulty < 4 && diffAdj < 4)
        {
            difficulty += 1;
            diffAdj += 1;
        }

    }
    IEnumerator CreateObstacle()
    {
        if (!player.bossExists)
        {
            // Integer overload: the result lies in 1 to addObs-1 and is stored in a float field.
            obstacle = Random.Range(1, addObs);
            if (obstacle == 1)
            {
                Instantiate(obstacleJump, new Vector2(transform.position.x, 2.26f), Quaternion.identity);

            }
            else if (obstacle == 2)
            {
                Instantiate(slideObstacle, new Vector2(transform.position.x, 1.54f), Quaternion.identity);
            }
            else if (obstacle == 3)
            {
                // Hurdles wait 0.3 s before spawning and 0.1 s after, which lengthens this cycle's
                // gap.
                yield return new WaitForSeconds(0.3f);
                Instantiate(hurdle, new Vector2(transform.position.x, Random.Range(3.5f, 5.3f)), Quaternion.identity);
                yield return new WaitForSeconds(0.1f);
            }
           else if (obstacle == 4)
           {
                Instantiate(poweredLaser, new Vector2(transform.position.x, Random.Range(4.5f, 6f)), Quaternion.identity);
                
           }

            if (!jarExists && !player.bossExists)//Don't spawn barrel immediately after target due to overlapping hit boxes
            {
                jarExists = true;
                StartCoroutine("CreateJar");
            }

            yield return new WaitForSeconds(Random.Range(obmin, obmax));// Determines frequency 
            // Clearing the flag lets the next Update start another obstacle.
            enemyExists = false;
        }
    }
    
    /// <summary>
    /// Spawns one piece chosen by the caller at fixed heights instead of random ones: 1 jump, 2
    /// slide, 3 hurdle at 4, 4 powered laser at 6, 5 runs CreateTarget (which may yield a
    /// power-up), 6 a jar; other values do nothing. It doesn't touch the spawn flags.
    /// </summary>
    public void CreateSetObstacle(int i)
    {
        if (i == 1)
        {
            Instantiate(obstacleJump, new Vector2(transform.position.x, 2.26f), Quaternion.identity);
        }

        else if (i == 2)
        {
            Instantiate(slideObstacle, new Vector2(transform.position.x, 1.54f), Quaternion.identity);
        }
        else if (i == 3)
        {
            Instantiate(hurdle, new Vector2(transform.position.x, 4f), Quaternion.identity);
        }
        else if (i == 4)
        {
            Instantiate(poweredLaser, new Vector2(transform.position.x, 6f), Quaternion.identity);
        }
        else if (i == 5)
        {
            StartCoroutine("CreateTarget");
        }
        else if (i == 6)
        {
            Instantiate(powerJar, new Vector2(transform.position.x, 2.26f), Quaternion.identity);
        }
    }

    IEnumerator CreateTarget()
    {
        // powerUp is set by PowerUpTimer. Each branch below restarts that timer, which clears
        // powerUp at once, so another power-up needs a fresh 30 s wait.
        if (powerUp)
        {
            // Int Range(0,5) returns 0 to 4, one for each power-up.
            int powerUpSelect = Random.Range(0,5);
            if (powerUpSelect == 0)
            {
                // targetExists stays true through this 2 s wait, so Update starts no other target
                // meanwhile.
                yield return new WaitForSeconds(2f);
                targetHeight = Random.Range(4f, 6.5f);
                Instantiate(shield, new Vector3(transform.position.x, transform.position.y + targetHeight, transform.position.z), Quaternion.identity);
                StartCoroutine("PowerUpTimer");
                targetExists = false;
            }
            else if (powerUpSelect == 1)
            {
                yield return new WaitForSeconds(2f);
                targetHeight = Random.Range(4f, 6.5f);
                Instantiate(triArrow, new Vector3(transform.position.x, transform.position.y + targetHeight, transform.position.z), Quaternion.identity);
                StartCoroutine("PowerUpTimer");
                targetExists = false;
            }
            else if (powerUpSelect == 2)
            {
                yield return new WaitForSeconds(2f);
                targetHeight = Random.Range(4f, 6.5f);
                Instantiate(speedWarp, new Vector3(transform.position.x, transform.position.y + targetHeight, transform.position.z), Quaternion.identity);
                StartCoroutine("PowerUpTimer");
                targetExists = false;
            }
            else if (powerUpSelect == 3)
            {
                yield return new WaitForSeconds(2f);
                targetHeight = Random.Range(4f, 6.5f);
                Instantiate(laserOff, new Vector3(transform.position.x, transform.position.y + targetHeight, transform.position.z), Quaternion.identity);
                StartCoroutine("PowerUpTimer");
                targetExists = false;
            }
            else if (powerUpSelect == 4)
            {
                yield return new WaitForSeconds(2f);
                targetHeight = Random.Range(4f, 6.5f);
                Instantiate(magnet, new Vector3(transform.position.x, transform.position.y + targetHeight, transform.position.z), Quaternion.identity);
                StartCoroutine("PowerUpTimer");
                targetExists = false;
            }


        }
        else
        {
            // An ordinary target appears after a 0.5-1 s delay, 4 to 6.5 units above the spawner.
            yield return new WaitForSeconds(Random.Range(0.5f, 1f));
            targetHeight = Random.Range(4f, 6.5f);
            Instantiate(target, new Vector3(transform.position.x, transform.position.y + targetHeight, transform.position.z), Quaternion.identity);
            targetExists = false;
        }
        
    }

    IEnumerator CreateJar()
    {
        // Waits half the current minimum gap so the jar lands between obstacles; for example,
        // obmin 1.3 waits 0.65 s.
        yield return new WaitForSeconds(obmin/2);
        Instantiate(powerJar, new Vector2(transform.position.x, 2.26f), Quaternion.identity); //PowerJar may not appear in air!!
        // Cooldown before CreateObstacle may start another jar.
        yield return new WaitForSeconds(Random.Range(.5f, 1f));
        jarExists = false;
    }

    /// <summary>
    /// Runs from Start and again after each power-up spawn; powerUp turns true 30 s after a run
    /// begins.
    /// </summary>
    IEnumerator PowerUpTimer()
    {
        powerUp = false;
        yield return new WaitForSeconds(30);
        powerUp = true;


    }

}
