/*
 * Turns the rear section's yaw toward the steering side by a fixed 0.025 degrees per setSteer
 * call. It stops once its yaw is too far from the front transform's yaw.
 */
using UnityEngine;

public class BusBackController : MonoBehaviour {
	
	public Transform front;
    private int gear = -1;

	
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
	
	public virtual void setGearForward()
	{
		gear = 1;
	}
	
	public virtual void setGearBackward()
	{
		gear = 0;
	}
	
	public virtual void setSteer(float fangle)
	{
        if (fangle < 0)
        {
            // DeltaAngle gives this yaw minus the front yaw, in the range -180 to 180. The allowed
            // offset grows with the steering amount; for example, fangle -1 allows up to 20
            // degrees.
            if (Mathf.DeltaAngle(front.transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.y) < 15 + (fangle * -5))
            {
                // The step is not scaled by deltaTime, so the turn rate depends on how often
                // setSteer is called. An fangle of 0 leaves the rotation unchanged.
                float yaw = transform.rotation.eulerAngles.y + 0.025f;
                var rotation = transform.rotation;
                Vector3 eulerAngles = rotation.eulerAngles;
                eulerAngles.y = yaw;
                rotation.eulerAngles = eulerAngles;
                transform.rotation = rotation;
            }
        }
        else if (fangle > 0)
        {
            if (Mathf.DeltaAngle(front.transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.y) > -15 - (fangle * 5))
            {
                float yaw = transform.rotation.eulerAngles.y - 0.025f;
                Quaternion rotation = transform.rotation;
                Vector3 eulerAngles = rotation.eulerAngles;
                eulerAngles.y = yaw;
                rotation.eulerAngles = eulerAngles;
                transform.rotation = rotation;
            }
        }
	}
}
