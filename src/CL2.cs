/*
 * Moves this object left every frame at .15 units per second.
 */
using UnityEngine;

public class CL2 : MonoBehaviour {

	private float scrollSpeed = .15f;

	void Update () {
		transform.Translate(Vector3.right * Time.smoothDeltaTime * -scrollSpeed);
	}
}
