/*
 * Animates a pickup popping up and settling before it removes itself. Awake sets a target 0.6
 * units above the spawn point and starts Bounce, which raises the object, lowers it, plays the
 * coin sound and destroys it.
 */
using UnityEngine;
using System.Collections;

public class AddDBounce : MonoBehaviour {
    Vector3 pos;
    ArcherController player;

	void Awake () {
        player = GameObject.Find("Player").GetComponent<ArcherController>();
        pos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.6f);
        StartCoroutine("Bounce");
    }
    IEnumerator Bounce()
    {
        while (gameObject.transform.position.y < pos.y)
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 3 * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        // The drop target is measured from where the rise stopped, which can be past the 0.6
        // target by one frame's step, so the object always falls 0.2 from its peak.
        pos.y = gameObject.transform.position.y - 0.2f;
        while (gameObject.transform.position.y > pos.y)
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 3 * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        AudioController.coin.Play();
        yield return new WaitForSeconds(.2f);
        Destroy(gameObject);
    }
	
}
