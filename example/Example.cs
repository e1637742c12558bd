// The example: it does the Unity engine's part for the game's scripts. It builds the scenes in
// code, as the game's scenes would hold them, feeds the touches, clicks and keys read one command a
// line from standard input, runs the frames and prints what the game shows. README.md lists the
// commands.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Turns text commands into engine calls: Main passes each line to Do, and Do builds scenes, sets
/// input, or runs frames through Frames and prints one Status line.
/// </summary>
public static class Example {

	/// <summary>
	/// Reads until ReadLine returns null at the end of input; nothing here catches exceptions, so
	/// an unknown command or a bad number ends the run.
	/// </summary>
	public static void Main () {
		string line;
		while ((line = Console.ReadLine()) != null) {
			Do(line);
		}
	}

	/// <summary>
	/// Runs one command; a line starting with # is a comment.
	/// </summary>
	public static void Do (string line) {
		// Any run of spaces or tabs separates words, so a blank line gives no words and is
		// skipped; a command missing an argument, such as "scene" alone, throws
		// IndexOutOfRangeException.
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) {
			return;
		}
		switch (w[0]) {
		case "scene":
			Load(w[1]);
			break;
		case "screen":
			Screen.SetResolution(int.Parse(w[1]), int.Parse(w[2]), false);
			break;
		case "pref":
			PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
			break;
		case "touch":
			// Each finger takes three words, x y phase, so "touch 100 50 began 300 60 moved" makes
			// (7 - 1) / 3 = 2 fingers; integer division drops trailing words that don't form a
			// triple, and the phase name is matched ignoring case.
			Touch[] fingers = new Touch[(w.Length - 1) / 3];
			for (int i = 0; i < fingers.Length; i++) {
				TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[3 * i + 3], true);
				fingers[i] = new Touch(new Vector2(Number(w[3 * i + 1]), Number(w[3 * i + 2])), phase);
			}
			// Lifting the fingers ends them, as the engine reports it for one frame.
			if (fingers.Length == 0) {
				// A bare "touch" copies every held finger at its position with phase Ended;
				// Input.NextFrame removes them after the next frame, so one frame sees them end
				// and the frame after has none.
				fingers = new Touch[Input.touchCount];
				for (int i = 0; i < fingers.Length; i++) {
					fingers[i] = new Touch(Input.GetTouch(i).position, TouchPhase.Ended);
				}
			}
			// Replaces every finger held so far, so a finger left out of the list disappears
			// without any Ended phase.
			Input.SetTouches(fingers);
			break;
		case "click":
			Input.Click(new Vector3(Number(w[1]), Number(w[2]), 0));
			break;
		case "key":
			// Enum.Parse also accepts the number form, so "key 27" works as well as "key escape".
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
			break;
		case "send":
			// The optional fourth word is sent as a string, and GameObject.SendMessage converts it
			// to the parameter type, for example "0.5" to a float; an unknown object name makes
			// Find return null and throw here.
			GameObject.Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null, SendMessageOptions.DontRequireReceiver);
			break;
		case "move":
			// For a child, the position setter subtracts the parent's position, so the object
			// lands at these world coordinates.
			GameObject.Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
			break;
		case "frames":
			// Status is printed once, after all the frames have run.
			Frames(int.Parse(w[1]));
			Console.WriteLine(Status());
			break;
		default:
			throw new ArgumentException("unknown command: " + line);
		}
	}

	/// <summary>
	/// Runs frames of 1/60 s; a level a script asks for is loaded at the end of its frame.
	/// </summary>
	public static void Frames (int count) {
		// Each pass runs one Engine.Frame, which advances Time.time by 1/60, and only then checks
		// whether a script asked for a level.
		for (int i = 0; i < count; i++) {
			Engine.Frame();
			if (Application.levelToLoad != null) {
				// LevelMenu and MainMenu are loaded but build no objects, so the printed line says
				// so.
				bool known = Application.levelToLoad != "LevelMenu" && Application.levelToLoad != "MainMenu";
				Console.WriteLine("loads " + Application.levelToLoad + (known ? "" : " (its scripts are not in the project)"));
				// Engine.Load clears levelToLoad and discards every object, so each request is
				// served once and any remaining frames run in the new scene.
				Load(Application.levelToLoad);
			}
		}
	}

	/// <summary>
	/// Loads and builds a scene: "VehicleSelect", or a level (any other name but "LevelMenu" and
	/// "MainMenu", which stay empty). The build's order starts MainMenu, VehicleSelect, Level1;
	/// other scenes follow as they are first loaded.
	/// </summary>
	public static void Load (string scene) {
		// Seeding on the first load fixes the indices that LoadLevel(int) uses: 0 MainMenu, 1
		// VehicleSelect, 2 Level1; Engine.Load appends any other name after these.
		if (Application.levels.Count == 0) {
			Application.levels.AddRange(new[] { "MainMenu", "VehicleSelect", "Level1" });
		}
		Engine.Load(scene);
		if (scene == "VehicleSelect") {
			BuildVehicleSelect();
		} else if (scene != "LevelMenu" && scene != "MainMenu") {
			BuildLevel();
		}
	}

	private static void BuildVehicleSelect () {
		// Camera.main returns the first enabled camera in creation order, so making this camera
		// first keeps it the main one.
		Make("Main Camera", null, 0, 2, -10).AddComponent<Camera>();
		VehicleSelect select = Make("VehicleSelect", null, 0, 0, 0).AddComponent<VehicleSelect>();
		select.vehicles = new GameObject[7];
		for (int i = 0; i < select.vehicles.Length; i++) {
			select.vehicles[i] = Make("Vehicle" + i, null, 0, 0, 0);
			select.vehicles[i].AddComponent<RotateVehicleAnimation>();
		}
	}

	private static void BuildLevel () {
		GameObject camera = Make("Main Camera", null, 0, 5, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<MouseOrbit>();
		GameManager gameManager = Make("GameManager", null, 0, 0, 0).AddComponent<GameManager>();
		gameManager.startPoint = Make("StartPoint", null, 0, 0.5f, 0).transform;
		gameManager.startPoint.eulerAngles = new Vector3(0, 90, 0);
		gameManager.vehicles = new Transform[7];
		for (int i = 0; i < gameManager.vehicles.Length; i++) {
			// Vehicles sit 20 units apart along x, from Vehicle0 at x 20 to Vehicle6 at x 140, all
			// at z 30.
			Transform vehicle = Make("Vehicle" + i, null, 20 * (i + 1), 0.5f, 30).transform;
			Transform front = Make("body_front", vehicle, 0, 0, 4).transform;
			front.eulerAngles = new Vector3(0, 90, 0);
			GameObject body = Make("body_main", vehicle, 0, 0, 0);
			body.AddComponent<Rigidbody>();
			body.AddComponent<BusBackController>().front = front;
			// Child offsets are relative to body_main, and parents' rotations are ignored, so
			// FrontCamPos is always the vehicle position plus (0, 2.2, 5).
			Make("CameraTarget", body.transform, 0, 3.5f, 0.5f);
			GameObject mirror = Make("RearMirror", body.transform, 0, 2, 4);
			mirror.AddComponent<Renderer>();
			mirror.AddComponent<RearMirror>();
			Make("RearMirrorLeft", body.transform, -1.2f, 1.8f, 5).AddComponent<Renderer>();
			Make("RearMirrorRight", body.transform, 1.2f, 1.8f, 5).AddComponent<Renderer>();
			Make("FrontCamPos", body.transform, 0, 2.2f, 5);
			Make("RearWheel", body.transform, 0, -0.2f, -3).AddComponent<BackWheelAnim>();
			gameManager.vehicles[i] = vehicle;
		}
		GameObject follow = Make("FollowCamera", null, 0, 5, -10);
		// Follows the body of the vehicle at LevelManager.selectedVehicleIndex; an index outside
		// 0..6 throws here.
		follow.AddComponent<SmoothFollow>().target = gameManager.vehicles[LevelManager.selectedVehicleIndex].FindChild("body_main");
		follow.AddComponent<CameraFlickMove>();
		GameObject controls = Make("Controls", null, 0, 0, 0);
		controls.AddComponent<SteeringWheel>().ScreenpointToAlign = AlignmentScreenpoint.BottomLeft;
		Pedals pedals = controls.AddComponent<Pedals>();
		// A texture's x is a screen fraction, so 1 is the right edge and a negative inset reaches
		// leftward: on an 800x480 screen, the brake covers x 570..695 and y 50..175 from the
		// bottom, and the gas covers x 690..780 and y 30..210.
		pedals.brakePedal = Texture("BrakePedal", controls, 1, new Rect(-230, 50, 125, 125));
		pedals.gasPedal = Texture("GasPedal", controls, 1, new Rect(-110, 30, 90, 180));
		// Bottom middle, left of the pedals and below the band where CameraFlickMove reads touches.
		controls.AddComponent<Gear>().gearLever = Texture("GearLever", controls, 0.5f, new Rect(30, 20, 60, 120));
		Make("Barrier", null, 10, 0, 20).AddComponent<AutoBarrier>();
		Make("Bollard", null, 14, 0, 20).AddComponent<AutoBarrier2>();
		GameObject fps = Make("FPS", null, 0, 1, 0);
		fps.AddComponent<GUIText>();
		fps.AddComponent<FramesPerSecond>();
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent, or world
	/// coordinates when the parent is null.
	/// </summary>
	private static GameObject Make (string name, Transform parent, float x, float y, float z) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	private static GUITexture Texture (string name, GameObject parent, float x, Rect pixelInset) {
		GUITexture texture = Make(name, parent.transform, x, 0, 0).AddComponent<GUITexture>();
		texture.pixelInset = pixelInset;
		return texture;
	}

	/// <summary>
	/// One line of what the game shows, read through the scripts' public members and the objects'
	/// transforms.
	/// </summary>
	public static string Status () {
		// The invariant culture keeps a decimal point in the output whatever the system locale is.
		string s = Format("t={0:0.00} {1}", Time.time, Application.loadedLevelName);
		VehicleSelect select = (VehicleSelect)UnityEngine.Object.FindObjectOfType(typeof(VehicleSelect));
		GameManager gameManager = (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager));
		// Through Object's bool conversion, a missing or destroyed object reads as false.
		if (select) {
			int front = 0;
			// The front vehicle is the one whose x is nearest the camera's x; because the
			// comparison is strict, a tie keeps the lower index.
			float cameraX = Camera.main.transform.position.x;
			for (int i = 1; i < select.vehicles.Length; i++) {
				if (Math.Abs(select.vehicles[i].transform.position.x - cameraX) < Math.Abs(select.vehicles[front].transform.position.x - cameraX)) {
					front = i;
				}
			}
			return s + Format(" front=Vehicle{0} selected={1} yaw={2:0.0}", front, LevelManager.selectedVehicleIndex, select.vehicles[front].transform.eulerAngles.y);
		}
		if (!gameManager) {
			return s;
		}
		// Checks run in this order, so a crashed run reads "crashed" even if time is also up.
		string state = gameManager.isCrashed() ? "crashed" : gameManager.isLevelCompleted() ? "completed" : gameManager.isTimeisUp() ? "time-up" : "driving";
		GameObject controls = GameObject.Find("Controls");
		SmoothFollow follow = (SmoothFollow)GameObject.Find("FollowCamera").GetComponent(typeof(SmoothFollow));
		GUIText fps = GameObject.Find("FPS").transform.guiText;
		// Find returns the first live object with a given name, and Vehicle0's parts are created
		// first, so RearMirror, body_main and RearWheel are read from Vehicle0 whichever vehicle
		// is chosen.
		s += Format(" left={0} {1} cam={2} fov={3} mirrors={4}", gameManager.getTimeLeft(), state, gameManager.getCamType(), Camera.main.fov, GameObject.Find("RearMirror").transform.renderer.enabled ? "shown" : "hidden");
		Pedals pedals = (Pedals)controls.GetComponent(typeof(Pedals));
		s += Format(" wheel={0:0.00} gear={1} brake-y={2} gas-y={3}", ((SteeringWheel)controls.GetComponent(typeof(SteeringWheel))).angle, ((Gear)controls.GetComponent(typeof(Gear))).getGear(), pedals.brakePedal.pixelInset.y, pedals.gasPedal.pixelInset.y);
		s += Format(" rear-yaw={0:0.00} barrier={1:0.0} bollard={2:0.00}", GameObject.Find("body_main").transform.eulerAngles.y, GameObject.Find("Barrier").transform.eulerAngles.z, GameObject.Find("Bollard").transform.position.y);
		s += Format(" follow-height={0:0.0} follow-distance={1:0.0} mirror-y={2:0.00} rear-wheel={3:0.0} fps={4}", follow.height, follow.distance, GameObject.Find("RearMirror").transform.position.y, GameObject.Find("RearWheel").transform.eulerAngles.x, fps.text);
		return s;
	}

	private static float Number (string s) {
		// Uses the invariant culture so that "0.5" parses the same under any system locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	private static string Format (string format, params object[] args) {
		return string.Format(CultureInfo.InvariantCulture, format, args);
	}
}
