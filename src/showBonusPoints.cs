/*
 * Sets its Text to a bonus label, so NonBullseyePop(25) shows "+ 25"; the Text is cached in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class showBonusPoints : MonoBehaviour
{
    float points;
	Text bnsPnts;

    // Use this for initialization
    void Awake()
    {
		bnsPnts = GetComponent<Text>();
    }

    public void NonBullseyePop(int i)
    {
        points = i;
		bnsPnts.text = string.Format ("+ " + points.ToString());
    }
}
