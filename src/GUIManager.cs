/*
 * Computes a displayed size for an image laid out on an 800x480 screen, keeping its aspect ratio
 * and, when asked, enlarging it to cover the screen. The results go to the static width and
 * height.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {
	
	[System.NonSerialized]
	public static float width = 0;
	[System.NonSerialized]
	public static float height = 0;
	[System.NonSerialized]
	public static float ratiow = 0;
	[System.NonSerialized]
	public static float ratioh = 0;
	
	[System.NonSerialized]
	private static float imgRatio = 0;
	[System.NonSerialized]
	private static float previousWidth = 0;
	[System.NonSerialized]
	private static float previousHeight = 0;

	public virtual void Start () {
		previousWidth = 0;
		previousHeight = 0;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public static void resizeGUIItem(float fwidth, float fheight, bool bFullScreen)
	{
		previousWidth = Screen.width;
		previousHeight = Screen.height;		
		//计算放大系数，计算后的尺寸等比例放大
		ratiow = Screen.width / 800f;
		ratioh = Screen.height / 480f;
		
		width = fwidth * ratiow;
		height = fheight * ratioh;
		imgRatio = fwidth / fheight;
		
		// Height is recomputed from width, so only ratiow sets the scale. For example, 400x300 on
		// a 1600x960 screen becomes 800x600, and full screen then scales it by 960 / 600 to
		// 1280x960.
		height = width / imgRatio;
		
		// 满屏显示
		if(bFullScreen)
		{
			if(height < Screen.height)
			{
				float ratio = Screen.height / height;
				
				width *= ratio;
				height *= ratio;
				
			}
			else
			{
				if(width < Screen.width)
				{
					float ratio = Screen.width / width;
				
					width *= ratio;
					height *= ratio;
				}
			}
		}
	}
}
