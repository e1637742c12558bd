using UnityEngine;

/// <summary>
/// Holds what carries over between scenes: the chosen vehicle and the barriers' added delay.
/// </summary>
public class LevelManager : MonoBehaviour {
	
	[System.NonSerialized]
	public static int selectedVehicleIndex = 0;
	[System.NonSerialized]
	public static GameObject selectedVehicle;
	[System.NonSerialized]
	public static float barrierDelay = 0;
}
