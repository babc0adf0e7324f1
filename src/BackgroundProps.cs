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
        // Started by name, so it can be stopped with StopCoroutine("SpawnObjects").
        StartCoroutine("SpawnObjects");
	}

    private IEnumerator SpawnObjects()
    {
        yield return 0;
    }
}
