/*
 * Spawns single tutorial pieces on request at a fixed x of 22, each method placing one prefab at
 * its own height: ground level 2.26 for mines and raised lasers, higher for targets, powered
 * lasers and the gate.
 */
using UnityEngine;
public class TutorialCreateEnemy : MonoBehaviour
{
    public GameObject target, mine, raisedLaser, poweredLaser, gate;
    public void CreateTarget()
    {
        Instantiate(target, new Vector2(22, 6), Quaternion.identity);
    }
    public void CreateMine()
    {
        Instantiate(mine, new Vector2(22, 2.26f), Quaternion.identity);
    }
    public void CreateLaser()
    {
        Instantiate(raisedLaser, new Vector2(22, 2.26f), Quaternion.identity);
    }
    public void CreatePLaser()
    {
        Instantiate(poweredLaser, new Vector2(22, 6.5f), Quaternion.identity);
    }
    public void CreateGate()
    {
        Instantiate(gate, new Vector2(22, 4), Quaternion.identity);
    }
}
