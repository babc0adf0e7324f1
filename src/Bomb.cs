using UnityEngine;

public class Bomb : MonoBehaviour 
{
    //DESCRIPTION: This script destroys the bomb when it collides with something

    public GameObject explosion;
	
	void OnTriggerEnter2D (Collider2D coll) 
	{
		// Only the renderer and collider are switched off, so the bomb cannot explode twice but
		// stays in the scene.
		if (coll.tag == "Projectile" || coll.tag == "Player") 
		{
			Instantiate(explosion, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
			AudioController.explosion.Play();
			gameObject.GetComponent<SpriteRenderer>().enabled = false;
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
		}
	}
}
