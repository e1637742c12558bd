// Stand-in for SmoothFollow, the Unity engine's standard camera script: written from its callers,
// it keeps the camera height above and distance behind its target, whose height and distance
// CameraFlickMove changes.
using System;
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 4;
	public float height = 4;

	public virtual void LateUpdate () {
		if (!target) {
			return;
		}
		double yaw = target.eulerAngles.y * Math.PI / 180;
		Vector3 behind = new Vector3((float)Math.Sin(yaw), 0, (float)Math.Cos(yaw)) * -distance;
		transform.position = target.position + behind + new Vector3(0, height, 0);
	}
}
