/*
 * Moves this object left every frame at .075 units per second.
 */
using UnityEngine;

public class CL3 : MonoBehaviour {

	private float scrollSpeed = .075f;

	void Update () {
		transform.Translate(Vector3.right * Time.smoothDeltaTime * -scrollSpeed);
	}
}
