using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Runs the power-ups that arrows collect: shield, triple arrows, warp speed and lasers off.
/// </summary>
public class PowerUpController : MonoBehaviour
{
    public static PowerUpController instance;

    //Read by the scrolling, score, spawning and laser scripts
    public static bool warpSpeed;
    public static bool lasersOff;
    public static bool laserSpriteOff;

    //Seconds each timed power-up lasts
    private const float triArrowsTime = 10f;
    private const float warpTime = 5f;
    private const float lasersOffTime = 8f;

    //The bubble drawn around the archer while the shield is on
    public SpriteRenderer shieldBubble;

    private Image triArrowsIcon;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);
        warpSpeed = false;
        lasersOff = false;
        laserSpriteOff = false;
        triArrowsIcon = GameObject.Find("TriArrows").GetComponent<Image>();
        triArrowsIcon.enabled = false;
        shieldBubble.enabled = false;
    }

    public IEnumerator ShieldOn()
    {
        ArcherController.instance.shieldOn = true;
        shieldBubble.enabled = true;
        yield return 0;
    }

    //Blinks the bubble after it takes a hit, then takes the shield off
    public IEnumerator ShieldBlink()
    {
        for (int i = 0; i < 3; i++)
        {
            shieldBubble.enabled = false;
            yield return new WaitForSeconds(.1f);
            shieldBubble.enabled = true;
            yield return new WaitForSeconds(.1f);
        }
        shieldBubble.enabled = false;
        ArcherController.instance.shieldOn = false;
    }

    public void TriArrows()
    {
        StopCoroutine("TriArrowsTimer");
        StartCoroutine("TriArrowsTimer");
    }

    IEnumerator TriArrowsTimer()
    {
        ArcherController.instance.triArrows = true;
        triArrowsIcon.enabled = true;
        yield return new WaitForSeconds(triArrowsTime);
        ArcherController.instance.triArrows = false;
        triArrowsIcon.enabled = false;
    }

    public void Dash()
    {
        StopCoroutine("DashTimer");
        StartCoroutine("DashTimer");
    }

    IEnumerator DashTimer()
    {
        warpSpeed = true;
        yield return new WaitForSeconds(warpTime);
        warpSpeed = false;
    }

    public void LasersOff()
    {
        StopCoroutine("LasersOffTimer");
        StartCoroutine("LasersOffTimer");
    }

    //The laser sprites blink back for the last second, before the colliders return
    IEnumerator LasersOffTimer()
    {
        lasersOff = true;
        laserSpriteOff = true;
        yield return new WaitForSeconds(lasersOffTime - 1f);
        for (int i = 0; i < 5; i++)
        {
            laserSpriteOff = false;
            yield return new WaitForSeconds(.1f);
            laserSpriteOff = true;
            yield return new WaitForSeconds(.1f);
        }
        laserSpriteOff = false;
        lasersOff = false;
    }
}
