/*
 * Moves this object left every frame at .25 units per second.
 */
using UnityEngine;

public class CL1 : MonoBehaviour {

	private float scrollSpeed = .25f;

	void Update () {
		transform.Translate(Vector3.right * Time.smoothDeltaTime * -scrollSpeed);
	}
}
