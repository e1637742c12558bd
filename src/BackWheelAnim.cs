/*
 * Spins the wheel about its local x axis each frame at a rate read from the Pedals object found in
 * Start.
 */
using UnityEngine;

public class BackWheelAnim : MonoBehaviour {
	
	private float speed;
    private Pedals pd;
	
	public virtual void Start () {
        speed = 0;
        pd = (Pedals)FindObjectOfType(typeof(Pedals));
	}
	
	public virtual void setBackWheelSpeed(float fspeed)
	{
		speed = fspeed;
	}
	
	public virtual void setRpm(float rpm)
	{
		speed = rpm;
	}
	
	// Update is called once per frame
	public virtual void Update () {
        // speed is overwritten here every frame, so a value set through setBackWheelSpeed or
        // setRpm lasts only until the next Update.
        speed = pd.rpm;
        if (speed > 0)
        {
            transform.Rotate(new Vector3((speed * Time.deltaTime) * 5, 0, 0));
        }
	}
}
