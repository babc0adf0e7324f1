/*
 * Briefly flashes a screen overlay: Start caches the LightScreen sprite statically, and the static
 * Flash coroutine makes it partly opaque for 0.1 seconds, then transparent.
 */
using UnityEngine;
using System.Collections;

public class ExplodeFlash : MonoBehaviour {

    private static SpriteRenderer flash;

	// Use this for initialization
	void Start () {
        flash = GameObject.Find("LightScreen").GetComponent<SpriteRenderer>();
	}
	
	/// <summary>
	/// Run this with StartCoroutine, and only after a Start call has filled the static field.
	/// </summary>
	public static IEnumerator Flash () {
        flash.color = new Color(1.0f, 1.0f, 1.0f, 0.7f);
        yield return new WaitForSeconds(0.1f);
        flash.color = new Color(1.0f, 1.0f, 1.0f, 0f);
    }
}
