/*
 * Raises an object from its starting height to y = 0.4 and lowers it back, pausing waitTime
 * seconds at each end, starting startTime seconds after Start. Update moves it one step per frame
 * and freezes while the GameManager reports a crash; dir 1 means rising and dir 2 means falling.
 */
using UnityEngine;

public class AutoBarrier2 : MonoBehaviour {
	
	public float startTime = 1;
    public float speed = 1;
    public float waitTime = 3;

    private float startY;
    private int dir;
    private float animStartTime;
    private float animTime;
	
	public virtual void Start () {
        dir = 1;
        animTime = 0;
        // The lower stop is read once here, so moving the object later does not change the height
        // it returns to.
        startY = transform.position.y;
        animStartTime = Time.time + startTime;
	}
	
	// Update is called once per frame
	public virtual void Update () {
        if (animStartTime <= Time.time)
        {
            if (((GameManager)FindObjectOfType(typeof(GameManager))).isCrashed())
            {
                return;
            }
            if (animTime < Time.time)
            {
                if (dir == 1)
                {
                    // The object rises only while below 0.4. One that starts at or above 0.4 never
                    // moves, because only crossing 0.4 switches dir to 2.
                    if (transform.position.y < 0.4f)
                    {
                        // speed is in units per second, so at speed 1 the climb from y = 0 takes
                        // 0.4 seconds.
                        float y = transform.position.y + speed * Time.deltaTime;
                        Vector3 vector = transform.position;
                        vector.y = y;
                        transform.position = vector;
                        if (transform.position.y > 0.4f)
                        {
                            Vector3 position = transform.position;
                            position.y = 0.4f;
                            transform.position = position;
                            animTime = Time.time + waitTime;
                            dir = 2;
                        }
                    }
                }
                else if ((dir == 2) && (transform.position.y > startY))
                {
                    float y = transform.position.y - speed * Time.deltaTime;
                    Vector3 position2 = transform.position;
                    position2.y = y;
                    transform.position = position2;
                    if (transform.position.y < startY)
                    {
                        Vector3 position3 = transform.position;
                        position3.y = startY;
                        transform.position = position3;
                        animTime = Time.time + waitTime;
                        dir = 1;
                    }
                }
            }
        }
	}
}
