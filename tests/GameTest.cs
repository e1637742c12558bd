using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each test starts on an 800x480 screen with no saved settings, no fingers and vehicle 0 chosen,
/// and plays the example's scenes and commands.
/// </summary>
public abstract class GameTest {

	protected GameTest () {
		Screen.SetResolution(800, 480, false);
		PlayerPrefs.DeleteAll();
		Input.SetTouches();
		LevelManager.selectedVehicleIndex = 0;
	}

	protected static void Play (params string[] commands) {
		foreach (string command in commands) {
			Example.Do(command);
		}
	}

	protected static T Find<T> (string name) where T : Component {
		return (T)GameObject.Find(name).GetComponent(typeof(T));
	}

	protected static GameManager Manager { get { return Find<GameManager>("GameManager"); } }

	/// <summary>
	/// Builds a level and puts a Recorder on the chosen vehicle's body_main and on the main camera,
	/// before the first frame.
	/// </summary>
	protected static Recorder Level (string name) {
		Play("scene " + name);
		GameObject.Find("Main Camera").AddComponent<Recorder>();
		return Manager.vehicles[LevelManager.selectedVehicleIndex].FindChild("body_main").gameObject.AddComponent<Recorder>();
	}
}

/// <summary>
/// Records the messages a vehicle or camera gets, as the vehicle's drive and camera script would.
/// </summary>
public class Recorder : MonoBehaviour {
	public readonly List<string> got = new List<string>();
	public float steer, accel, frontCamHeight;
	public bool brake;

	public void setSteer (float f) { steer = f; got.Add("setSteer"); }
	public void setBrake (bool b) { brake = b; got.Add("setBrake"); }
	public void setAccel (float a) { accel = a; got.Add("setAccel"); }
	public void gearUp () { got.Add("gearUp"); }
	public void gearDown () { got.Add("gearDown"); }
	public void setGearForward () { got.Add("setGearForward"); }
	public void setGearBackward () { got.Add("setGearBackward"); }
	public void setFrontCamHeight (float h) { frontCamHeight = h; }
}
