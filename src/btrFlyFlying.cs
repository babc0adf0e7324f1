/*
 * Makes a flying enemy wander vertically between heights 0.05 and 3 by setting its Rigidbody2D's y
 * velocity, while keeping its horizontal velocity.
 */
using UnityEngine;
using System.Collections;

public class btrFlyFlying : MonoBehaviour
{
    private bool chngDirection = true;
    private ArcherController player;
    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Player").GetComponent<ArcherController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y < 3f)
        {
            // Inside the band, ChangeDirection picks a random vertical speed of up to 0.3 either
            // way and blocks new picks for 2-5 s.
            if (transform.position.y > .05f && chngDirection)
            {
                chngDirection = false;
                StartCoroutine("ChangeDirection");
            }
        }
        // At either edge the speed is forced back inward every frame, overriding any random pick.
        if (transform.position.y <= 0.05f)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, .3f);

        }
        if (transform.position.y >= 3f)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -.3f);
        }
        if (player.dead)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(.5f, GetComponent<Rigidbody2D>().velocity.y); //when player dies, flies off screen
        }

    }
    IEnumerator ChangeDirection()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, Random.Range(-.3f, .3f));
        yield return new WaitForSeconds(Random.Range(2f, 5f));
        chngDirection = true;
    }
}
