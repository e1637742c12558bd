/*
 * Shows the average frames per second on the attached GUIText, averaging timeScale / deltaTime
 * over each updateInterval.
 */
using UnityEngine;

[System.Serializable]
public class FramesPerSecond : MonoBehaviour
{
	public float updateInterval = 0.5f;
    private float accum;
    private int frames;
    private float timeleft;

	public virtual void Start () {
        if (!guiText)
        {
            print("FramesPerSecond needs a GUIText component!");
            enabled = false;
        }
        else
        {
            timeleft = updateInterval;
        }
	}
	
	// Update is called once per frame
	public virtual void Update () {
        timeleft -= Time.deltaTime;
        // At 60 fps and timeScale 1, each frame adds 60. After 0.5 seconds, 30 frames give 1800 /
        // 30 = 60.00.
        accum += Time.timeScale / Time.deltaTime;
        frames++;
        if (timeleft <= 0)
        {
            guiText.text = (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
	}
}
