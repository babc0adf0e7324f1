using UnityEngine;


/// <summary>
/// Whatever decrements healthPoints elsewhere, the object is removed on the next frame after it
/// reaches zero.
/// </summary>
public class EnemyHealth : MonoBehaviour
{

    public int healthPoints = 50;         // Number of hits before enemy is destroyed


    // Update is called once per frame
    void Update()
    {
        if (healthPoints <= 0) //when no more health, destroy
        {
            Destroy(gameObject);
        }
    }
}
