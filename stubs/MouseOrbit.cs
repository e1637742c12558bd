// Stand-in for MouseOrbit, the Unity engine's standard camera script: written from its callers, it
// keeps the camera at its distance from the target that GameManager sets.
using UnityEngine;

public class MouseOrbit : MonoBehaviour {
	public Transform target;
	public float distance = 10;

	public virtual void LateUpdate () {
		if (!target) {
			return;
		}
		Vector3 away = transform.position - target.position;
		float length = away.magnitude;
		if (length == 0) {
			away = new Vector3(0, 0, -1);
			length = 1;
		}
		transform.position = target.position + away * (distance / length);
	}
}
