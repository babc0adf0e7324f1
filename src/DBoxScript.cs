/*
 * Breakable box that reacts to its first projectile hit by disabling its collider and exploding.
 * The explosion hides the parent's reticle, shakes the camera, plays the parent Animator's Explode
 * state and drops a diamond. It then destroys the whole parent once the animation ends.
 */
using UnityEngine;
using System.Collections;

public class DBoxScript : MonoBehaviour
{
    private setCameraSize shake;
    private AudioSource explode;
    private Animator anim;
    private bool hit;
    public GameObject diamond;
    // Use this for initialization
    void Start()
    {
        anim = gameObject.GetComponentInParent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "Projectile" && hit == false)
        {
            // The hit flag plus the disabled collider keep a second arrow from starting another
            // explosion.
            hit = true;
            gameObject.transform.GetComponent<CircleCollider2D>().enabled = false;
            StartCoroutine("Explode");
            if (ArcherController.tutorial)
            {
                ArcherController.nextObstacle = true;
            }

        }
    }

    IEnumerator Explode()
    {
        // A zero-alpha color stays invisible even if reticles are later switched back on through
        // their renderers' enabled flag.
        transform.parent.FindChild("Retical").GetComponent<SpriteRenderer>().color = new Color(0,0,0,0);
        StartCoroutine(setCameraSize.Shake(.15f, .15f, 1));
        anim.Play("Explode");
        AudioController.explosion.Play();
        Instantiate(diamond, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.468f);//time for the explosion to finish
        Destroy(gameObject.transform.parent.gameObject);
    }
}
