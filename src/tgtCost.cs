/*
 * Caches this object's Text component in Start; nothing here writes to it.
 */
using UnityEngine;
using UnityEngine.UI;
public class tgtCost : MonoBehaviour {


        Text costTxt;
        // Use this for initialization
        void Start()
        {
            costTxt = GetComponent<Text>();
        }

    }
