/*
 * Moves the object left while the player runs, at scrollSpeed units per second or four times that
 * during warp speed (3 becomes 12); it stops when the player stops.
 */
using UnityEngine;

public class ScrollAcross : MonoBehaviour
{
    public float scrollSpeed = 3f;

    void FixedUpdate()
    {
        if (ArcherController.instance.running && !PowerUpController.warpSpeed)
        {
            transform.position = new Vector2(transform.position.x - scrollSpeed * Time.deltaTime, transform.position.y);
        }
        else if (ArcherController.instance.running && PowerUpController.warpSpeed)
        {
            transform.position = new Vector2(transform.position.x - scrollSpeed * 4 * Time.deltaTime, transform.position.y);
        }



    }
}
