/*
 * Static helpers that switch aiming reticles on or off. They set the SpriteRenderer of every
 * object tagged "Retical" and of the first one tagged "BossRetical", leaving the boss reticle
 * alone while BossLevel1Script.hidden is set.
 */
using UnityEngine;


    public static class ShowRetical {


        public static void Show()
        {
            
            // FindGameObjectsWithTag returns an empty array when nothing matches, so the loop then
            // runs zero times.
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Retical");
            if (enemies == null)
            {
            }
            else
            {
                for (int i = 0; i < enemies.Length; i++)
                {
                    enemies[i].GetComponent<SpriteRenderer>().enabled = true;
                }
            }
        // FindGameObjectWithTag returns null when no boss reticle exists, and the empty branch
        // then skips it.
        GameObject BossEnemy = GameObject.FindGameObjectWithTag("BossRetical");
        if (BossEnemy == null)
        {

        }
        else
        {
            if(!BossLevel1Script.hidden)
            BossEnemy.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

        public static void Hide()
        {
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Retical");
            if (enemies == null)
            {
            }
            else
            {
                for (int i = 0; i < enemies.Length; i++)
                {
                    enemies[i].GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        GameObject BossEnemy = GameObject.FindGameObjectWithTag("BossRetical");
        if (BossEnemy == null)
        {
        }
        else
        {
            if (!BossLevel1Script.hidden)
                BossEnemy.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
    }
