/*
 * Moves this object left every frame at .02 units per second.
 */
using UnityEngine;

public class CL4 : MonoBehaviour {

	private float scrollSpeed = .02f;

	void Update () {
		transform.Translate(Vector3.right * Time.smoothDeltaTime * -scrollSpeed);
	}
}
