/*
 * Turns finger motion into a steering value and draws a rotating wheel with Unity's immediate-mode
 * GUI. Each Update, detectSteeringGesture takes the first touch in the left 40% of the screen
 * below its top fifth, places it in a quadrant around pivot and sets a turn direction. OnGUI then
 * advances or relaxes angle, draws the texture rotated about pivot and sends angle*0.004, clamped
 * to [-1, 1], to the scene's GameManager through setSteer. UpdateSettings sizes the wheel through
 * the shared GUIManager.width and height and derives pos, rect and pivot from an anchor; Start
 * runs it before gestures and drawing read pivot.
 */
using UnityEngine;

public class SteeringWheel : MonoBehaviour {
	public Texture2D texture; 
	/// <summary>
	/// Touch position from the previous detection frame; the new position is compared with it to
	/// find the movement direction and to detect a finger held still.
	/// </summary>
	private Vector2 lastTouchPos = new Vector2(0,0);
	private Vector2 startTouchPos = new Vector2(0,0);
	private int rotateDir;
	private int startDir;
	private bool steering;
	/// <summary>
	/// Quadrant of the previous frame's touch; it is None right after a touch begins, so the first
	/// frame only records a quadrant.
	/// </summary>
	private TouchRegion lastPos = TouchRegion.None;
	private TouchRegion currentPos = TouchRegion.None;
	private SteeringDir currentDir = SteeringDir.None;
	/// <summary>
	/// Extra degrees added per OnGUI call while turning; it is refreshed from steeringAccel only on
	/// frames where the touch moved.
	/// </summary>
	private float steeringSpeed = 0.01f;
	private float steeringAccel;
	/// <summary>
	/// Scale set by updateSteeringSensitivity from the stored preference; it is 0.7 at the default
	/// setting of 100.
	/// </summary>
	private float steeringSensitivity = 0.01f;
	private bool settingsActive;
	private int steeringPosX;
	private int steeringPosY;

	/// <summary>
	/// Wheel rotation in degrees, used both to draw the texture and to compute the steering output;
	/// it is kept within ±540 while steering and eased back to 0 after release.
	/// </summary>
	public float angle; 
	/// <summary>
	/// Five slots so that getQuadrant's results 1 to 4 index the array directly; getQuadrant never
	/// yields slot 0.
	/// </summary>
	private bool[] quadrantTouched = new bool[5];
	private float startAngle;
	private GameManager gameManager;
	/// <summary>
	/// Default only; updateTextureSize replaces it with a square of side GUIManager.width.
	/// </summary>
	public Vector2 size = new Vector2(128,128);
	/// <summary>
	/// Offset of the wheel centre from the anchor, in GUI pixels where y grows downward.
	/// </summary>
	public Vector2 relativePosition = new Vector2(0,0);  
	public Vector2 pos = new Vector2(0,0);  
	public Rect rect;  
	/// <summary>
	/// Centre of rect in GUI coordinates; it is the rotation centre for drawing and the origin of
	/// the quadrant tests.
	/// </summary>
	public Vector2 pivot;  
	private int steeringWheelSize;
	
	/// <summary>
	/// Anchor the wheel is positioned from; names that UpdateSettings does not handle anchor at (0,
	/// 0).
	/// </summary>
	public AlignmentScreenpoint ScreenpointToAlign = AlignmentScreenpoint.TopLeft;  
	

	/// <summary>
	/// Finds the GameManager, computes the sensitivity and lays out the wheel; OnGUI calls setSteer
	/// on gameManager without a check, so a GameManager must exist in the scene.
	/// </summary>
	public void Start () {
		gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
		steeringPosX = PlayerPrefs.GetInt("steeringPosX",30);
		steeringPosY = -PlayerPrefs.GetInt("steeringPosY",30);
		
		steeringPosX = 30;
		steeringPosY = -30;
		
		settingsActive = false;
		steeringEndTime = 0;
		updateSteeringSensitivity(); 
   		 UpdateSettings();  
	}
	/// <summary>
	/// Rebuilds the whole layout, including the size taken from the stored preferences.
	/// </summary>
	public void updateSteeringPos(){
		UpdateSettings();
	}
	/// <summary>
	/// Sizes the wheel from the screen width and the steeringWheelSize preference and writes the
	/// result to the shared GUIManager.width and height. The base is width/4 up to 500 pixels,
	/// width/2.8 from 700 to 900, and width/3.5 otherwise, so 800 gives about 285.7. Preferences 1
	/// to 4 and 6 to 8 scale this by 0.6 to 0.9 and 1.1 to 1.3. Preference 5, the default, or any
	/// other value leaves it unchanged, so 800 with preference 6 gives about 314.3.
	/// </summary>
	public void updateTextureSize(){

		steeringPosX = PlayerPrefs.GetInt("steeringPosX",30);
		steeringPosY = -PlayerPrefs.GetInt("steeringPosY",30);
		steeringPosX = 20;
		
		
		steeringPosY = -30;
		steeringWheelSize = PlayerPrefs.GetInt("steeringWheelSize",5);
		
		if (Screen.width <= 500)
			GUIManager.width = Screen.width/4f;
		else if (Screen.width >= 700 && Screen.width <= 900)
			GUIManager.width = Screen.width/2.8f;
		else
			GUIManager.width = Screen.width/3.5f;
		
		if (steeringWheelSize == 1)
			GUIManager.width *= 0.6f;
		else if (steeringWheelSize == 2)
			GUIManager.width *= 0.7f;
		else if (steeringWheelSize == 3)
			GUIManager.width *= 0.8f;
		else if (steeringWheelSize == 4)
			GUIManager.width *= 0.9f;
		else if (steeringWheelSize == 6)
			GUIManager.width *= 1.1f;
		else if (steeringWheelSize == 7)
			GUIManager.width *= 1.2f;
		else if (steeringWheelSize == 8)
			GUIManager.width *= 1.3f;
			
			// The wheel is square, so its height copies its width.
			GUIManager.height = GUIManager.width;
			
			size  = new Vector2(GUIManager.width,GUIManager.height);
			// The offset puts the wheel's left edge steeringPosX pixels right of the anchor and
			// its bottom edge 30 pixels above it; for example, a width of 120 gives (80, -90).
			relativePosition.x = steeringPosX+GUIManager.width/2;
			relativePosition.y = steeringPosY + GUIManager.width/2 *-1;

	}
	/// <summary>
	/// Rebuilds the size, converts the anchor to GUI pixels and adds relativePosition. For example,
	/// BottomLeft on a 480x320 screen gives an anchor of (0, 320), and a width of 480/4 = 120 gives
	/// an offset of (80, -90). So pos is (80, 230), rect starts at (20, 170) with size 120, and
	/// pivot is (80, 230).
	/// </summary>
	public void UpdateSettings(){  
		updateTextureSize();
		Vector2 absolutePosition= new Vector2(0, 0);  
		AlignmentScreenpoint align = ScreenpointToAlign;  
		if (align == AlignmentScreenpoint.TopLeft){   
		  	absolutePosition = new Vector2(0, 0);  
		}else if (align == AlignmentScreenpoint.TopMiddle){   
		  	// Screen.width/2 is integer division, so odd screen sizes round down.
		  	absolutePosition = new Vector2( Screen.width/2, 0);  
		}else if (align == AlignmentScreenpoint.TopRight){   
			absolutePosition = new Vector2( Screen.width, 0);  
		}else if (align == AlignmentScreenpoint.LeftMiddle){   
		  	absolutePosition = new Vector2( 0,Screen.height/2);  
		}else if (align == AlignmentScreenpoint.RightMiddle){   
		  	absolutePosition = new Vector2( Screen.width, Screen.height/2);  
		}else if (align == AlignmentScreenpoint.BottomLeft){   
		  	absolutePosition = new Vector2( 0, Screen.height);  
		}else if (align == AlignmentScreenpoint.BottomMiddle){   
		  	absolutePosition = new Vector2( Screen.width/2, Screen.height);  
		}else if (align == AlignmentScreenpoint.BottomRight){   
		  	absolutePosition = new Vector2( Screen.width, Screen.height);  
		}
		
		
		// Save off the new Position and Rect  
		pos = absolutePosition + relativePosition;  
		
		// The rect is centred on pos, so rotating it about pivot keeps the wheel in place.
		rect = new Rect( pos.x - size.x*0.5f, pos.y - size.y*0.5f, size.x, size.y);  
		// Recomputed from rect, so it equals pos.
		pivot = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);  
	}  
	
	
	/// <summary>
	/// True when the point lies within 20 pixels of the wheel centre; the point is compared as
	/// given against pos, which is in GUI coordinates where y grows downward.
	/// </summary>
	public bool isTouch(Vector2 touchPos){
		float dist = (touchPos-pos).magnitude;
		if(dist<20)
			return true;
		else
			
			return false;
	}
	
	public void setSettingsActive(bool active){
		settingsActive = active;
		
	}
		
	
	/// <summary>
	/// Sets currentDir from quadrant changes around pivot. Moving clockwise through top-left,
	/// top-right, bottom-right and bottom-left gives Right, the reverse order gives Left, and
	/// diagonal jumps are assigned by the table below. Touch y counts from the bottom while pivot.y
	/// counts from the top, so the region tests compare against Screen.height - pivot.y. For
	/// example, a height of 320 and a pivot.y of 230 place a touch at y 150 in a top quadrant. A
	/// touch exactly at pivot.x matches no test and keeps the previous region.
	/// </summary>
	public void detectSteeringGesture() {
	
		// Used when no touch qualifies; a point this far up and right falls into TopRight in the
		// region tests.
		Vector2 thisPos = new Vector2(100000,100000);
		for (int i=0 ;i <  Input.touchCount;i++){
			Touch touch = Input.GetTouch(i);
			// Keeps touches in the left 40% of the screen and below its top 20% (touch y counts
			// from the bottom); the first match wins through the break.
			if(touch.position.x < Screen.width* 0.4f){
				if(touch.position.y < Screen.height* 0.8f){
					thisPos = touch.position;
					// A new touch resets the acceleration, the direction and lastPos, so a
					// quadrant left over from an earlier touch cannot produce a turn.
					if(touch.phase == TouchPhase.Began){
						steering = true;
						steeringAccel = 0;
						startTouchPos = touch.position;
						lastTouchPos = startTouchPos;
						lastPos =TouchRegion.None;
						currentDir= SteeringDir.None;
					}else if(touch.phase == TouchPhase.Ended){
						steering = false;
						steeringEndTime = Time.time+0.5f;
					}
					break;
				}
			}
		}
		
		// Check what region the touch is in 
		if(thisPos.x < pivot.x && thisPos.y >= Screen.height - pivot.y)
			currentPos = TouchRegion.TopLeft;
		else if(thisPos.x < pivot.x && thisPos.y <= Screen.height -pivot.y)
			currentPos = TouchRegion.BottomLeft;
		else if(thisPos.x > pivot.x && thisPos.y >= Screen.height - pivot.y)
			currentPos = TouchRegion.TopRight;
		else if(thisPos.x > pivot.x && thisPos.y <=  Screen.height - pivot.y)
			currentPos = TouchRegion.BottomRight;
		
		// Last position not set, ignore super-fast click-drags
		if(lastPos == TouchRegion.None){
			// The first frame after a reset only records the quadrant; no direction is derived.
			lastPos = currentPos;
		}else{
			// Top-left to Top-right
			if((lastPos == TouchRegion.TopLeft && currentPos == TouchRegion.TopRight))
				currentDir= SteeringDir.Right;
			// Top-right to Bottom-right
			else if((lastPos == TouchRegion.TopRight && currentPos == TouchRegion.BottomRight))	
				currentDir = SteeringDir.Right;
			// Bottom-right to Bottom-left
			else if((lastPos == TouchRegion.BottomRight && currentPos == TouchRegion.BottomLeft))	
				currentDir = SteeringDir.Right;
			// Bottom-left to Top-left
			else if((lastPos == TouchRegion.BottomLeft && currentPos == TouchRegion.TopLeft))	
				currentDir = SteeringDir.Right;				
			// Extreme Top-left to Bottom-right
			else if((lastPos == TouchRegion.TopLeft && currentPos == TouchRegion.BottomRight))	
				currentDir = SteeringDir.Right;
			// Extreme Bottom-right to Top-left
			else if((lastPos == TouchRegion.BottomRight && currentPos == TouchRegion.TopLeft))	
				currentDir = SteeringDir.Right;
				
				
			// Top-left to Bottom-left
			else if((lastPos == TouchRegion.TopLeft && currentPos == TouchRegion.BottomLeft))	
				currentDir = SteeringDir.Left;								
			// Bottom-left to Bottom-right
			else if((lastPos == TouchRegion.BottomLeft && currentPos == TouchRegion.BottomRight))
				currentDir = SteeringDir.Left;
			// Bottom-right to Top-right
			else if((lastPos == TouchRegion.BottomRight && currentPos == TouchRegion.TopRight))	
				currentDir = SteeringDir.Left;
			// Top-right to Top-left
			else if((lastPos == TouchRegion.TopRight && currentPos == TouchRegion.TopLeft))
				currentDir = SteeringDir.Left;
			// Extreme Top-right to Bottom-left
			else if((lastPos == TouchRegion.TopRight && currentPos == TouchRegion.BottomLeft))	
				currentDir = SteeringDir.Left;	
			// Extreme Bottom-left to Top-right
			else if((lastPos == TouchRegion.BottomLeft && currentPos == TouchRegion.TopRight))	
				currentDir = SteeringDir.Left;
			
			// Within one quadrant, a move longer than 1 pixel sets the direction from its tangent;
			// for example, in TopLeft, moving right and up follows the clockwise sweep and gives
			// Right.
			float distance = (thisPos - lastTouchPos).magnitude;
			if(lastPos == currentPos && distance > 1){
				if(lastPos == TouchRegion.TopLeft){
					if(thisPos.x <= lastTouchPos.x && thisPos.y <= lastTouchPos.y)
						currentDir = SteeringDir.Left;
					else if(thisPos.x >= lastTouchPos.x && thisPos.y >= lastTouchPos.y)
						currentDir = SteeringDir.Right;
				}else if(lastPos == TouchRegion.TopRight){
					if(thisPos.x <= lastTouchPos.x && thisPos.y >= lastTouchPos.y)
						currentDir = SteeringDir.Left;
					else if(thisPos.x >= lastTouchPos.x && thisPos.y <= lastTouchPos.y)
						currentDir = SteeringDir.Right;
				}else if(lastPos == TouchRegion.BottomLeft){
					if(thisPos.x <= lastTouchPos.x && thisPos.y >= lastTouchPos.y)
						currentDir = SteeringDir.Right;
					else if(thisPos.x >= lastTouchPos.x && thisPos.y <= lastTouchPos.y)
						currentDir = SteeringDir.Left;
				}else if(lastPos == TouchRegion.BottomRight){
					if(thisPos.x <= lastTouchPos.x && thisPos.y <= lastTouchPos.y)
						currentDir = SteeringDir.Right;
					else if(thisPos.x >= lastTouchPos.x && thisPos.y >= lastTouchPos.y)
						currentDir = SteeringDir.Left;
				}
			}
			// When the touch is exactly still, there is no turn this frame and steeringAccel
			// decays by 0.01 per frame down to 0; steeringSpeed keeps its last value.
			if(lastTouchPos.x == thisPos.x && lastTouchPos.y == thisPos.y){
					currentDir= SteeringDir.None;
					steeringAccel-=0.01f;
					if(steeringAccel<0){
							steeringAccel = 0;
					}
					
					
			}else{
				// Any movement sets steeringAccel to steeringSensitivity, capped at 1.2 +
				// sensitivity*0.01. For example, 0.7 stays 0.7 under a cap of 1.207 and becomes
				// the per-call speed that OnGUI adds.
				steeringAccel = steeringSensitivity;
				float max = 1.2f + steeringSensitivity* 0.01f;
				if(steeringAccel > max){
					 steeringAccel = max;
				}
				steeringSpeed = steeringAccel;
			}
			
		
			
			// Stored for the next frame's comparison.
			lastTouchPos = thisPos;
			lastPos = currentPos;
		}
	}
	
	/// <summary>
	/// Angle-based variant: adds the change in touch angle around the pivot to angle.
	/// </summary>
	public void detectSteeringGesture2() {
		
		// Uses the same touch filter and first-match rule as detectSteeringGesture.
		Vector2 thisPos = new Vector2(100000,100000);
		for (int i=0 ;i <  Input.touchCount;i++){
			Touch touch = Input.GetTouch(i);
			if(touch.position.x < Screen.width* 0.4f){
				if(touch.position.y < Screen.height* 0.8f){
					thisPos = touch.position;
					if(touch.phase == TouchPhase.Began){
						for(int j= 0 ; j < quadrantTouched.Length; j++)
							quadrantTouched[j] = false;
						
						steering = true;
						// Began records the starting angle and clears the quadrant history.
						startAngle = getAngle(thisPos.x,thisPos.y);
					}else if(touch.phase == TouchPhase.Moved){
						// Each Moved event adds startAngle minus the new angle and then makes the
						// new angle the start, so only the change since the previous event counts;
						// for example, going from 100 to 95 adds 5, and the sum is truncated to
						// whole degrees.
						float lastAngle = getAngle(thisPos.x,thisPos.y);
						angle = (int)(angle + (startAngle-lastAngle));
						startAngle = lastAngle;
						// Marks the quadrant visited, using the same y flip as getAngle.
						quadrantTouched[getQuadrant(thisPos.x -pivot.x,pivot.y - thisPos.y)] = true;
						steering = true;
					}else if(touch.phase == TouchPhase.Ended){
						steering = false;
					}
					break;
				}
			}
		}
	}


	/// <summary>
	/// Angle of the touch around pivot, from 0 to 360 degrees measured from +x, with y flipped as
	/// pivot.y - yTouch. The two vectors are (xDir, 0) and (0, yDir), so their distance is the
	/// radius and asin(y/r) lies between -90 and 90; the quadrant then unfolds it. For example,
	/// (-1, 1) gives 180 - 45 = 135 and (1, -1) gives 360 - 45 = 315. A touch exactly on pivot
	/// makes the radius zero, giving 0/0 and NaN.
	/// </summary>
	public float getAngle(float xTouch, float yTouch){
		float xDir = xTouch - pivot.x;
		float yDir = pivot.y - yTouch ;
		
		Vector2 zeroVec = Vector2.zero;
		zeroVec.x = xDir;
		
		
		Vector2 pointVec = Vector2.zero;
		pointVec.y = yDir;
		
		
		int quadrant = getQuadrant(xDir, yDir);
		// Calculate the sin angle from the X 
		if(quadrant == 1){
			return Mathf.Asin(yDir/ Vector2.Distance(zeroVec,pointVec))*180/Mathf.PI; //Degrees
		}else if(quadrant == 2 || quadrant == 3){
            return 180-Mathf.Asin(yDir/Vector2.Distance(zeroVec,pointVec))*180/Mathf.PI ; 
		}else if(quadrant == 4){
			return 360 + Mathf.Asin(yDir/ Vector2.Distance(zeroVec,pointVec))*180/Mathf.PI;//Degrees
		}
		return 0;

	}
	
	/// <summary>
	/// Zero counts as non-negative, so points on the axes fall into quadrant 1, quadrant 4 (x ≥ 0,
	/// y &lt; 0) or quadrant 2 (x &lt; 0, y ≥ 0), and the origin is quadrant 1.
	/// </summary>
	public int getQuadrant(float x, float y){
     if(x >= 0)
        if(y >=0)
        	return 1; //First Quadrant
        else
        	return 4; //Fourth Quadrant
    else
        if(y >=0)
        	return 2; //Second Quadrant
        else
        	return 3; //Third Quadrant
	}
	
	/// <summary>
	/// Sets the scale directly, bypassing the preference mapping in updateSteeringSensitivity.
	/// </summary>
	public void setSteeringSensitivity(float sensitivity){
		steeringSensitivity = sensitivity;
	}
	/// <summary>
	/// Maps the steeringSensitivity preference (default 100) around 0.7. Exactly 100 gives 0.7.
	/// Above 100 it gives 0.7*(s-100)*0.2, so 110 gives 1.4 and 101 gives 0.14. Below 100 it gives
	/// 0.7/(100-s)*2, so 90 gives 0.14 and 99 gives 1.4.
	/// </summary>
	public void updateSteeringSensitivity(){
		float sensitivity = PlayerPrefs.GetInt("steeringSensitivity",100);
		float max = 0.7f;
		if(sensitivity == 100)
			steeringSensitivity = 1*max;
		else if(sensitivity > 100)
			steeringSensitivity = max*(sensitivity - 100)*0.2f;
		else if(sensitivity < 100)
			steeringSensitivity = max/(100- sensitivity)*2;
	}
	/// <summary>
	/// Set to half a second after a steering touch ends; Start clears it.
	/// </summary>
	public float steeringEndTime;
	/// <summary>
	/// Finds the GameManager again if it is missing, since OnGUI calls setSteer on it.
	/// </summary>
	public void Update () {
		if(gameManager == null)
			gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
		
		// In the editor the layout is rebuilt every frame, so changes to the anchor, the size or
		// the Game view show without a restart.
		if (Application.isEditor){
			UpdateSettings();
		}
		detectSteeringGesture();
	}
	
	public void OnGUI () {
		// Unity may call OnGUI several times per frame, once per GUI event, and the angle update
		// runs on each call. While turning, a speed of 0.7 at 60 fps adds 0.7 + 0.667 ≈ 1.37
		// degrees per call.
		if(steering){
		
			// Turn right
			if(currentDir == SteeringDir.Right){
				// Each step is steeringSpeed plus deltaTime*40.
				angle = angle + (steeringSpeed+Time.deltaTime*40);
			}else if(currentDir == SteeringDir.Left){
				angle = angle - (steeringSpeed+Time.deltaTime*40);
			}
			// ±540 degrees is one and a half turns each way.
			if(angle > 540)
				angle = 540;
			else if(angle < -540)
				angle = -540;
		}else if(!steering){
			// After release the wheel returns 2 + deltaTime*60 degrees per call, truncated to
			// whole degrees; for example, 100 at 60 fps becomes 97.
			if(angle > 0)
				angle = (int)(angle - (2 + Time.deltaTime*60));
			else if(angle < 0)
				angle = (int)(angle + (2 + Time.deltaTime*60));
			// Values left within 2 degrees of 0 snap to 0 so the wheel stops centred.
			if(angle <= 2 && angle > 0)
				angle = 0;
			else if (angle >= -2 && angle < 0)
				angle = 0;
		}
		// RotateAroundPivot changes GUI.matrix; restoring it keeps later GUI drawing unrotated.
		Matrix4x4 matrixBackup = GUI.matrix; 
		GUIUtility.RotateAroundPivot (angle, pivot); 
		GUI.DrawTexture(rect, texture);

		GUI.matrix = matrixBackup; 
		
		// The output is 0.004 per degree, so ±250 degrees already gives the full ±1 while the
		// wheel can turn to ±540.
		float steerVar = angle*0.004f;
		if(steerVar > 1)
			steerVar = 1;
		else if (steerVar < -1)
			steerVar = -1;
	
		gameManager.setSteer(steerVar);
	}
}
