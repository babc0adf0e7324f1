/*
 * Sets the CanvasScaler at start from the display's width-to-height ratio: a screen narrower than
 * 3:2 matches width, any other matches height.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasScalar : MonoBehaviour 
{
    //DESCRIPTION: This script determines the UI scale based on screen resolution and ratio

    private float screenRatio;
    private CanvasScaler screenMatch;
    
    // Use this for initialization
    void Start ()
    {
        screenRatio = ((float)Screen.currentResolution.width / (float)Screen.currentResolution.height);

        Debug.Log (Screen.currentResolution.width.ToString ());
       	Debug.Log (Screen.currentResolution.height.ToString ());
        Debug.Log (screenRatio.ToString ());

        screenMatch = gameObject.GetComponent<CanvasScaler>();

        if (Screen.currentResolution.height == 750)
        {
            screenMatch.referenceResolution = new Vector2(677f, 375f);
        }

        // E.g. 1024 by 768 gives 1.33 and matches width; 1334 by 750 gives 1.78, matches height
        // and also gets the 677 by 375 reference.
        if (screenRatio < 1.5)
        {
            screenMatch.matchWidthOrHeight = 0f;
            Debug.Log("Match Width");
        }

        else
        {
            screenMatch.matchWidthOrHeight = 1f;
            Debug.Log("Match Height");
        }
    }
}
