/*
 * Spawns background props at this object's position, one at a time without end, choosing from the
 * six props of the area given by ArcherController.currentArea.
 */
using UnityEngine;
using System.Collections;

public class BackgroundProps : MonoBehaviour
{
    public GameObject area1Prop1;
    public GameObject area1Prop2;
    public GameObject area1Prop3;
    public GameObject area1Prop4;
    public GameObject area1Prop5;
    public GameObject area1Prop6;

    public GameObject area2Prop1;
    public GameObject area2Prop2;
    public GameObject area2Prop3;
    public GameObject area2Prop4;
    public GameObject area2Prop5;
    public GameObject area2Prop6;

    public GameObject area3Prop1;
    public GameObject area3Prop2;
    public GameObject area3Prop3;
    public GameObject area3Prop4;
    public GameObject area3Prop5;
    public GameObject area3Prop6;


    // Use this for initialization
    void Start () 
	{
        StartCoroutine("SpawnObjects");
	}

    private IEnumerator SpawnObjects()
    {
        // Rows are areas and columns are the six props, so currentArea must lie in 0 to 2 to index
        // a row.
        GameObject[][] props = new GameObject[][]
        {
            new GameObject[] { area1Prop1, area1Prop2, area1Prop3, area1Prop4, area1Prop5, area1Prop6 },
            new GameObject[] { area2Prop1, area2Prop2, area2Prop3, area2Prop4, area2Prop5, area2Prop6 },
            new GameObject[] { area3Prop1, area3Prop2, area3Prop3, area3Prop4, area3Prop5, area3Prop6 }
        };

        // A random prop of the current area, then the next one after 3 to 8 seconds.
        int prop = Random.Range(0, 6);
        Instantiate(props[ArcherController.currentArea][prop], transform.position, Quaternion.identity);

        yield return new WaitForSeconds(Random.Range(3f, 8f));
        // Each run starts a fresh copy of itself after the wait rather than looping, so spawning
        // continues until the object is disabled or destroyed.
        StartCoroutine("SpawnObjects");
    }
}
