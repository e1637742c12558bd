/*
 * Runs a vehicle picker. The vehicles array is laid out along x; the chosen vehicle eases to a
 * spot in front of the main camera (camera x, y - 1, z + 10) and the others slide to 30-unit
 * spacing around it. Arrow buttons step the index with a one-second cooldown. The accept button or
 * a touch in the screen's middle third stores the choice in LevelManager's static selection fields
 * and loads the "LevelMenu" scene, and Escape loads "MainMenu". Button sizes come from the shared
 * GUIManager.width and height after each resizeGUIItem call.
 */
using UnityEngine;

public class VehicleSelect : MonoBehaviour {
	/// <summary>
	/// Sets the carousel order; Start and resetVehiclePositions read element 0, so the array needs
	/// at least one entry.
	/// </summary>
	public GameObject[] vehicles;  
	public GUISkin nextButtonSkin; 
	public GUISkin previousButtonSkin;
	public GUISkin acceptButtonSkin; 
	public GUISkin titleSkin;
	public GUISkin pocketChangeSkin; 
		
	private int currentVehicleIndex;
	/// <summary>
	/// Equal to currentVehicleIndex after a reset, which tells updateVehiclePosition to leave the
	/// other vehicles where the reset put them.
	/// </summary>
	private int previousVehicleIndex;
	private GameObject currentVehicle;
	private GameObject previousVehicle;
	/// <summary>
	/// Earliest time the arrow buttons accept another press; it is set one second ahead after each
	/// change.
	/// </summary>
	private float vehicleSelectTime;
	
	/// <summary>
	/// Lays the vehicles out from index 0 and puts the first one directly at the camera's x; its y
	/// and z ease in during Update.
	/// </summary>
	public void Start () {
		vehicleSelectTime = 0;
		resetVehiclePositions();
		Vector3 position = currentVehicle.transform.position;
		position.x = Camera.main.transform.position.x;
		currentVehicle.transform.position = position;	
	}
	
	
	public void OnApplicationPause(bool pauseStatus) {
		
	}
	
	/// <summary>
	/// Makes index 0 current and sets every other vehicle's absolute x to 30*(i+1), for example 60
	/// for i = 1 and 90 for i = 2; with the index at 0, the i &lt; current branch does not run.
	/// </summary>
	public void resetVehiclePositions(){
		currentVehicleIndex = 0; 
		previousVehicleIndex = 0;
		currentVehicle = vehicles[currentVehicleIndex];
		previousVehicle = vehicles[previousVehicleIndex]; 
		for(int i = 0 ; i < vehicles.Length; i++){
			if(i == currentVehicleIndex)
				continue;
			GameObject vehicle = vehicles[i];
			if(i < currentVehicleIndex){
				int x = -30*(i+1);
				Vector3 position = vehicle.transform.position;
				position.x = x;
				vehicle.transform.position = position;
			}else if(i > currentVehicleIndex){
				int x = 30*(i+1);
				Vector3 position = vehicle.transform.position;
				position.x = x;
				vehicle.transform.position = position;
			}
		}
	}
	/// <summary>
	/// Each axis of the current vehicle Lerps toward its target with t = 4*deltaTime, which closes
	/// about 6.7% of the remaining gap per frame at 60 fps.
	/// </summary>
	public void updateVehiclePosition(){
		if(currentVehicle.transform.position.x != Camera.main.transform.position.x){
			float x = Mathf.Lerp(currentVehicle.transform.position.x,Camera.main.transform.position.x, 4*Time.deltaTime);
				Vector3 position = currentVehicle.transform.position;
				position.x = x;
				currentVehicle.transform.position = position;
		}
		if(currentVehicle.transform.position.y!= Camera.main.transform.position.y-1){
			float y = Mathf.Lerp(currentVehicle.transform.position.y,Camera.main.transform.position.y-1, 4*Time.deltaTime);
				Vector3 position = currentVehicle.transform.position;
				position.y = y;
				currentVehicle.transform.position = position;
		}
		if(currentVehicle.transform.position.z!= Camera.main.transform.position.z + 10){
			float z = Mathf.Lerp(currentVehicle.transform.position.z ,Camera.main.transform.position.z+10, 4*Time.deltaTime);
				Vector3 position = currentVehicle.transform.position;
				position.z = z;
				currentVehicle.transform.position = position;
		}
			
		
		
		// If no change 
		if(previousVehicleIndex == currentVehicleIndex)
			return;
		// After a change, vehicles after the current one aim at camera x + 30*(i - current + 1)
		// and earlier ones at camera x - 30*(current - i + 1). With current at 2, index 3 targets
		// +60 and index 0 targets -90. Their t of 0.5*deltaTime makes them slower than the current
		// vehicle.
		for(int i = 0 ; i < vehicles.Length; i++){
			if(i == currentVehicleIndex)
				continue;
			GameObject vehicle = vehicles[i];
			if(i > currentVehicleIndex){	
				if(vehicle.transform.position.x != Camera.main.transform.position.x+30*(i-currentVehicleIndex+1)){
					float x = Mathf.Lerp(vehicle.transform.position.x, Camera.main.transform.position.x +30*(i-currentVehicleIndex+1),0.5f*Time.deltaTime); 
					Vector3 vehiclePosition = vehicle.transform.position;
					vehiclePosition.x = x;
					vehicle.transform.position = vehiclePosition;
				}
			}else{
				if(vehicle.transform.position.x != Camera.main.transform.position.x-30*(currentVehicleIndex-i+1)){
					float x = Mathf.Lerp(vehicle.transform.position.x, Camera.main.transform.position.x-30*(currentVehicleIndex-i+1),0.5f*Time.deltaTime);
					Vector3 vehiclePosition = vehicle.transform.position;
					vehiclePosition.x = x;
					vehicle.transform.position = vehiclePosition;
				}
			}
		}
	}
	
	public void Update(){
		updateVehiclePosition();
		checkIOSInput();
	}
	
	/// <summary>
	/// Any touch strictly inside the middle third of both axes confirms the current vehicle, as the
	/// accept button does; the bounds use integer division.
	/// </summary>
	public void checkIOSInput(){
		int touches = Input.touchCount ;
		for(int i = 0 ; i < touches; i++){
			Touch touch = Input.GetTouch(i);
			if(touch.position.y > Screen.height/3)
				if(touch.position.y < Screen.height-Screen.height/3)
					if(touch.position.x > Screen.width/3)
						if(touch.position.x < Screen.width - Screen.width/3){
							LevelManager.selectedVehicleIndex = currentVehicleIndex;
							LevelManager.selectedVehicle = currentVehicle;
							Application.LoadLevel("LevelMenu");
						}
		}
		
	}
	
	/// <summary>
	/// resizeGUIItem sets the shared size used by both arrow buttons; it is called again with other
	/// values before the accept button.
	/// </summary>
	public void OnGUI(){
		GUI.skin = nextButtonSkin;
		GUIManager.resizeGUIItem(90f,90f,false);
		// The next button sits 5 pixels from the right edge, centred vertically.
		if(GUI.Button(new Rect (Screen.width - (GUIManager.width+5),Screen.height/2-GUIManager.height/2,GUIManager.width,GUIManager.height), "")){
			if(vehicleSelectTime <= Time.time){
				previousVehicleIndex = currentVehicleIndex;
				currentVehicleIndex++;
				// Wrapping past the last vehicle calls resetVehiclePositions, which sets both
				// indices back to 0, so the carousel returns to its initial layout instead of
				// sliding.
				if(currentVehicleIndex >= vehicles.Length){
					currentVehicleIndex = 0;
					previousVehicleIndex = vehicles.Length-1;
					
					resetVehiclePositions();
					
				}
				previousVehicle = vehicles[previousVehicleIndex];
				currentVehicle = vehicles[currentVehicleIndex];
				
				
				// One-second lockout between arrow presses.
				vehicleSelectTime = Time.time+1;
			}
		}
		GUI.skin = previousButtonSkin;
		if(GUI.Button(new Rect (5,Screen.height/2-GUIManager.height/2,GUIManager.width,GUIManager.height), "")){
			if(vehicleSelectTime <= Time.time){
				
					previousVehicleIndex = currentVehicleIndex;
					// Stepping back from index 0 reaches -1, and resetVehiclePositions puts it
					// back to 0, so the first vehicle stays selected.
					currentVehicleIndex--;
					if(currentVehicleIndex < 0)
						resetVehiclePositions();
					previousVehicle = vehicles[previousVehicleIndex];
					currentVehicle = vehicles[currentVehicleIndex];
					vehicleSelectTime = Time.time+1;
			}
		}
		GUI.skin = acceptButtonSkin; 
		GUIManager.resizeGUIItem(100f,100f,false);
		// Accept button, centred horizontally, 30 pixels from the top.
		if(GUI.Button(new Rect(Screen.width/2-GUIManager.width/2,30,GUIManager.width,GUIManager.height), "")){
			LevelManager.selectedVehicleIndex = currentVehicleIndex;
			LevelManager.selectedVehicle = currentVehicle;
			Application.LoadLevel("LevelMenu");
		}
		
		// In Unity, Escape also reports the Android back key.
		if(Input.GetKeyDown(KeyCode.Escape))
			 Application.LoadLevel("MainMenu"); 
	}
	
}
