using UnityEngine;

/// <summary>
/// Gear lever beside the pedals: a touch that begins on the lever switches between forward (1,
/// the start) and reverse (0), and tells the vehicle through GameManager.
/// </summary>
public class Gear : MonoBehaviour {

public GUITexture gearLever;
private int gear = 1;
private GameManager gameManager;

public virtual void Start (){
	gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
}

public virtual int getGear(){
	return gear;
}

public virtual void Update (){
	for(int i=0;i<Input.touchCount;i++){
		Touch touch = Input.GetTouch(i);
		if(touch.phase == TouchPhase.Began && gearLever.HitTest(touch.position)){
			gear = 1 - gear;
			if(gear == 1){
				gameManager.gearForward();
			}else{
				gameManager.gearBackward();
			}
		}
	}
}
}
