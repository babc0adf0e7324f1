/*
 * Picks an orthographic camera size from the screen height at start. It also offers a static
 * coroutine that shakes the main camera, which a caller starts with StartCoroutine on its own
 * MonoBehaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class setCameraSize : MonoBehaviour {
    Camera cameraScreen;
    static Transform cmera;
    float scale, next;

	// Use this for initialization
    void Awake()
    {
        cameraScreen = Camera.main.GetComponent<Camera>();
    }
    
	void Start () {
		// Tries divisors 1, 2, 3 and so on until the size is at most 6.25. For a 1080 pixel
		// screen, 16.875 and 8.4375 are rejected and 3 gives 5.625. Since the size is half the
		// view height in units, one unit spans 32 times the divisor in pixels.
		do
            {
                next++;
                Debug.Log(next);
                scale = Screen.height / 64f / next;
            } while (scale > 6.25);
            cameraScreen.orthographicSize = scale;
            Debug.Log(scale);
	}


    public static IEnumerator Shake(float x, float y, int i)
    {
        Transform cmera = Camera.main.GetComponent<Transform>();
        // Each pass steps through offsets (-x,-y), (+x,-y), (-x,+y), (+x,+y), back to start,
        // twice. That is 10 steps of 0.02 seconds, so 0.2 seconds of game time per pass. As a
        // do-while it runs once even when i is 0 or less.
        do
        {
            cmera.position = new Vector3(cmera.position.x - x, cmera.position.y - y);
            yield return new WaitForSeconds(0.02f);
            cmera.position = new Vector3(cmera.position.x + (2 * x), cmera.position.y);
            yield return new WaitForSeconds(0.02f);
            cmera.position = new Vector3(cmera.position.x - (2 * x), cmera.position.y + (2 * y));
            yield return new WaitForSeconds(0.02f);
            cmera.position = new Vector3(cmera.position.x + (2 * x), cmera.position.y);
            yield return new WaitForSeconds(0.02f);
            cmera.position = new Vector3(cmera.position.x - x, cmera.position.y - y);
            yield return new WaitForSeconds(0.02f);
            cmera.position = new Vector3(cmera.position.x - x, cmera.position.y - y);
            yield return new WaitForSeconds(0.02f);
            cmera.position = new Vector3(cmera.position.x + (2 * x), cmera.position.y);
            yield return new WaitForSeconds(0.02f);
            cmera.position = new Vector3(cmera.position.x - (2 * x), cmera.position.y + (2 * y));
            yield return new WaitForSeconds(0.02f);
            cmera.position = new Vector3(cmera.position.x + (2 * x), cmera.position.y);
            yield return new WaitForSeconds(0.02f);
            cmera.position = new Vector3(cmera.position.x - x, cmera.position.y - y);
            yield return new WaitForSeconds(0.02f);
            i--;
        } while (i > 0);
        yield return 0;
    }
}
