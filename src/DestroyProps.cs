using UnityEngine;

public class DestroyProps : MonoBehaviour
{
    //DESCRIPTION: Destroy the props they leave the reset background tile
    
    void OnTriggerEnter2D (Collider2D coll)
    {
        // Only colliders tagged "Destroy" or "Enemy" remove the prop.
        if (coll.tag == "Destroy" || coll.tag == "Enemy")
        {
            Destroy(gameObject);
        }
    }
}
