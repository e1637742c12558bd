/*
 * Spins this object about its Y axis by rotateSpeed degrees per 60 fps frame, scaled by frame
 * time.
 */
using UnityEngine;

public class RotateVehicleAnimation : MonoBehaviour {
public float rotateSpeed = 0.5f;

public virtual void  Start (){


}

public virtual void  Update (){
	Quaternion rotation = transform.rotation;
	Vector3 angles = rotation.eulerAngles;
	angles.y += rotateSpeed * Time.deltaTime*60;
	rotation.eulerAngles = angles;
	transform.rotation = rotation;
}
}
