/*
 * Drives two on-screen pedal textures. Each frame, Update reads touches through checkIOSInput,
 * which turns presses on the brake and gas textures into a brake flag and a signed acceleration,
 * then passes both to the GameManager. Gas pushes accel into a forward or reverse range chosen by
 * the Gear component's gear, brake zeroes it, and releasing the gas lets it decay. A pressed pedal
 * sinks a few pixels per frame and springs back to its rest height when released.
 */
using UnityEngine;

public class Pedals : MonoBehaviour {

public GUITexture brakePedal;
public GUITexture gasPedal;
public GameObject bus;
public float maxForwardAccel =1.2f;
public float maxBackwardAccel =1.3f ;
public float minForwardAccel = 0.8f;
public float minBackwardAccel = 0.8f;
public float forwardAccel = 0.025f;
public float backwardAccel = 0.025f;
public float rpm;
private float accel;
private bool bBrake;
private bool bAccel;

#region 移動量調整用座標
	private float realWidthBrake = 125;
	private float realHeightBrake = 125;
	private float realInsetXBrake = -230;
	private float realInsetYBrake = 50;
	private float realWidthGas = 90;
	private float realHeightGas = 180;
	private float realInsetXGas = -110;
	private float realInsetYGas = 30;
#endregion

private GameManager gameManager;
	
public virtual void Start (){
	gameManager = (GameManager)FindObjectOfType(typeof(GameManager));

	accel = 0;
	rpm = 0;
	
	// Any value other than 1.5 is replaced, so after the scaling below maxBackwardAccel is always
	// 1.5 * 1.2 = 1.8.
	if(maxBackwardAccel < 1.5f || maxBackwardAccel > 1.5f){
		maxBackwardAccel = 1.5f;
	}
	
	// With the defaults, the 60 fps step becomes 0.025 * 0.25 = 0.00625 forward and 0.025 * 0.7 =
	// 0.0175 backward, and maxForwardAccel becomes 1.44.
	maxForwardAccel *= 1.2f;
	maxBackwardAccel *= 1.2f;
	forwardAccel *= 0.25f;
	backwardAccel *= 0.7f;
	//さぁ、後は移動量調整だ！
	
	GUIManager.resizeGUIItem(125, 125, false);
	
	// resizeGUIItem leaves its result in GUIManager.width and height, which are read right after;
	// the brake is capped at 180 by 180.
	if(GUIManager.width>180){
		GUIManager.width = 180;
		GUIManager.height = 180;
	}
	
	Rect brakeInset = brakePedal.pixelInset;
	brakeInset.width = GUIManager.width;
	brakeInset.height = GUIManager.height;
	// The brake sits two widths left of its anchor, so a width of 125 gives x = -250; the gas
	// below uses 1.4 widths, so 90 gives -126.
	brakeInset.x = GUIManager.width*2*-1;
	brakePedal.pixelInset = brakeInset;
	
	GUIManager.resizeGUIItem(90, 180, false);
	
	if(GUIManager.width>120){
		GUIManager.width = 120;
		GUIManager.height = 240;
	}
	
	Rect gasInset = gasPedal.pixelInset;
	gasInset.width = GUIManager.width;
	gasInset.height = GUIManager.height;
	gasInset.x = GUIManager.width*1.4f*-1;
	gasPedal.pixelInset = gasInset;
	
}


public virtual void setAccel(float faccel){
	accel = faccel;
}

public virtual void setRpm(float frpm){
	rpm = frpm;
}

public virtual void checkMouseInput(){
	bBrake = false;
	bAccel = false;
	
	if(brakePedal.HitTest(Input.mousePosition)){
		bBrake = true;
		accel = 0;
		Rect brakeInset = brakePedal.pixelInset;
		brakeInset.y = brakeInset.y-5;
		if(brakeInset.y < 40){
				brakeInset.y = 40;
		}
		brakePedal.pixelInset = brakeInset;
	}
	
	if(gasPedal.HitTest(Input.mousePosition)){
		int gear = ((Gear)GetComponent(typeof(Gear))).getGear();
		
		if(gear == 1 ){
			
			if(rpm > 50){
			
			}else{
				if(accel < maxForwardAccel){
					accel += forwardAccel * Time.deltaTime*60;
				}
			
				if(accel < minForwardAccel){
					accel = minForwardAccel;
				}
			
				if(accel>maxForwardAccel){
					accel = maxForwardAccel;
				}
			}
		}else if(gear == 0 ){
			if(rpm < -40){
			
			}else{
				accel -= backwardAccel * Time.deltaTime*60;
			}
			
			if(accel > -minBackwardAccel){
				accel = -minBackwardAccel;
			}
			
			if(accel< -maxBackwardAccel){
				accel = -maxBackwardAccel;
			}
		
		}
		bAccel = true;
		Rect gasInset = gasPedal.pixelInset;
		gasInset.y = gasInset.y-5;
		if(gasInset.y < 10){
				gasInset.y = 10;
		}
		gasPedal.pixelInset = gasInset;
	}
}

public virtual void checkIOSInput(){
	bBrake = false;
	bAccel = false;
	
	int fingerCount = Input.touchCount;
	// Every touch is tested against both pedals. A brake touch zeroes accel, so when both pedals
	// are held, the touch order decides whether gas builds again.
	for(int i=0;i<fingerCount;i++){
		Touch touch = Input.GetTouch(i);
		
		/*Pedal in Touch*/
		
		if(brakePedal.HitTest(touch.position)){
			bBrake = true;
			accel = 0;
			Rect brakeInset = brakePedal.pixelInset;
			brakeInset.y = brakeInset.y-5;
			if(brakeInset.y < 40){
				brakeInset.y = 40;
			}
			brakePedal.pixelInset = brakeInset;
		}
		
		if(gasPedal.HitTest(touch.position)){
			int gear = ((Gear)GetComponent(typeof(Gear))).getGear();
			// Gear 1 is forward and 0 is reverse; any other gear leaves accel unchanged but still
			// counts as pressing the gas.
			if(gear == 1 ){
			
				if(rpm > 50){
				
				}else{
					accel += forwardAccel * Time.deltaTime*60;
				}
			
				// The first press jumps straight to minForwardAccel (0.8), then grows by
				// forwardAccel per 60 fps frame up to maxForwardAccel.
				if(accel < minForwardAccel){
					accel = minForwardAccel;
				}
			
				if(accel>maxForwardAccel){
					accel = maxForwardAccel;
				}
			
			}else if(gear == 0 ){
				if(rpm < -40){
				
				}else{
					accel -= backwardAccel * Time.deltaTime*60;
				}
			
				// Reverse keeps accel between -minBackwardAccel and -maxBackwardAccel, for example
				// -0.8 to -1.8.
				if(accel > -minBackwardAccel){
					accel = -minBackwardAccel;
				}
			
				if(accel< -maxBackwardAccel){
					accel = -maxBackwardAccel;
				}
			
			}
			bAccel = true;
			Rect gasInset = gasPedal.pixelInset;
			// A held pedal sinks 5 pixels per frame and stops at 10.
			gasInset.y = gasInset.y-5;
			if(gasInset.y < 10){
				gasInset.y = 10;
			}
			gasPedal.pixelInset = gasInset;
		}
	}
}
public virtual void Update (){
	
	if(gameManager == null){
		gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
	}
	
	checkIOSInput();
	
	gameManager.setBrake(bBrake);
	gameManager.setAccel(accel);
	
	
	if(!bBrake){
		Rect brakeInset = brakePedal.pixelInset;
		brakeInset.y = 50;
		brakePedal.pixelInset = brakeInset;
	}
	
	
	if(!bAccel){
		// Releasing the gas decays accel by 5% per frame, for example 1.0, then 0.95, then about
		// 0.90; on its own it never reaches exactly zero.
		accel *= 0.95f;
		Rect gasInset = gasPedal.pixelInset;
		gasInset.y = 30;
		gasPedal.pixelInset = gasInset;
	}
	
}
}
