/*
 * Adjusts the SmoothFollow camera on this object from touches on the right half of the screen. A
 * touch near the top raises the camera and brings it closer, and a touch in the middle band lowers
 * it and moves it back.
 */
using UnityEngine;

public class CameraFlickMove : MonoBehaviour {
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
        int touchCount = Input.touchCount;
        for (int i = 0; i < touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            // Touch y is measured from the bottom, so y >= 0.7 of the height is the top strip. On
            // an 800x480 screen this zone covers x from 400 to 720 and y from 336 up.
            if ((touch.position.x > (Screen.width / 2)) && (touch.position.x < (Screen.width * 0.9f)) && (touch.position.y >= (Screen.height * 0.7f)))
            {
                if (((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height < 8)
                {
                    ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height = ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height + 0.1f;
                    if (((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance > 1)
                    {
                        ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance = ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance - 0.1f;
                    }
                }
                continue;
            }
            if ((touch.position.x > (Screen.width / 2)) && (touch.position.x < (Screen.width * 0.8f)) && (touch.position.y < (Screen.height * 0.7f)) && (touch.position.y > (Screen.height * 0.4f)) && (((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height > 1))
            {
                ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height = ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height - 0.1f;
                // The lower band covers x from 0.5 to 0.8 of the width and y from 0.4 to 0.7 of
                // the height. Here height stops falling at 1 and distance stops growing at 6.
                if (((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance < 6)
                {
                    ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance = ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance + 0.1f;
                }
            }
        }
	}
}
