/*
 * Swings a barrier about its z axis between 0 and 90 degrees, starting animStartTime seconds after
 * Start and holding at each end for waitTime seconds, which Start extends by
 * LevelManager.barrierDelay. Update moves it one step per frame and freezes it while the
 * GameManager reports a crash.
 */
using UnityEngine;

public class AutoBarrier : MonoBehaviour {
	
	public float animStartTime = 1;
    public float animSpeed = 0.5f;
    public float waitTime = 3;

    private float startTime;

    private int dir = 1;
    private int status = 1;
    private float animTime;
    private float realWaitTime;	
	
	public virtual void Start () {
        animTime = 0;
        dir = 1;
        startTime = Time.time + animStartTime;
        realWaitTime = waitTime;
        // realWaitTime keeps the inspector value so Update can tell whether the level delay is
        // already part of waitTime.
        waitTime += LevelManager.barrierDelay;
   }
	
	// Update is called once per frame
	public virtual void Update () {
        if (startTime <= Time.time)
        {
            if (((GameManager)FindObjectOfType(typeof(GameManager))).isCrashed())
            {
                return;
            }
            // Adds a barrierDelay that was raised after Start; once waitTime reaches base plus
            // delay, nothing more is added.
            if ((LevelManager.barrierDelay > 0) && (waitTime < realWaitTime + LevelManager.barrierDelay))
            {
                waitTime += LevelManager.barrierDelay;
            }
            if(animTime < Time.time)
            {
                if (dir == 1)
                {
                    // Scaling by 60 makes animSpeed the degrees turned per frame at 60 fps. A
                    // value of 0.5 gives 30 degrees per second, so a 0 to 90 sweep takes 3
                    // seconds.
                    float angle = transform.eulerAngles.z + animSpeed * Time.deltaTime * 60;
                    Vector3 angles = transform.eulerAngles;
                    angles.z = angle;
                    transform.eulerAngles = angles;
                    if (transform.eulerAngles.z >= 90f)
                    {
                        Vector3 angles2 = transform.eulerAngles;
                        angles2.z = 90;
                        transform.eulerAngles = angles2;
                        animTime = Time.time + waitTime;
                        dir = 2;
                    }
                }
                else if (dir == 2)
                {
                    float angle = transform.eulerAngles.z - animSpeed * Time.deltaTime * 60;
                    Vector3 angles3 = transform.eulerAngles;
                    angles3.z = angle;
                    transform.eulerAngles = angles3;
                    // eulerAngles reads back in the range 0 to 360, so stepping below 0 returns a
                    // value near 360. The >= 90 test catches that wrap and snaps the barrier to 0.
                    if ((transform.eulerAngles.z <= 0.1f) || (transform.eulerAngles.z >= 90f))
                    {
                        Vector3 angles4 = transform.eulerAngles;
                        angles4.z = 0;
                        transform.eulerAngles = angles4;
                        animTime = Time.time + waitTime;
                        dir = 1;
                        return;
                    }
                }
            }
        }
	}
}
