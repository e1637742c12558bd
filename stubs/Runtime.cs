// Stand-in for the Unity engine (UnityEngine): time, screen, saved settings, levels, input and the
// immediate-mode GUI, and, as the engine itself does, the loading of a scene and the running of a
// frame (Engine). GUI drawing draws nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public static class Time {
	public static float time;
	public static float deltaTime = 1 / 60f;
	public static float timeScale = 1;
}

public static class Screen {
	public static int width = 800;
	public static int height = 480;

	public static void SetResolution (int w, int h, bool fullscreen) {
		width = w;
		height = h;
	}
}

public static class PlayerPrefs {
	private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

	public static int GetInt (string key, int defaultValue) {
		int value;
		return ints.TryGetValue(key, out value) ? value : defaultValue;
	}

	public static void SetInt (string key, int value) {
		ints[key] = value;
	}

	public static void DeleteAll () {
		ints.Clear();
	}
}

/// <summary>
/// levels are the build's scenes in order; LoadLevel only records the level asked for
/// (levelToLoad), for the engine to load at the end of the frame.
/// </summary>
public static class Application {
	public static readonly List<string> levels = new List<string>();
	public static string loadedLevelName = "";
	public static string levelToLoad;
	public static bool isEditor;

	public static int loadedLevel { get { return levels.IndexOf(loadedLevelName); } }

	public static void LoadLevel (int index) {
		levelToLoad = levels[index];
	}

	public static void LoadLevel (string name) {
		levelToLoad = name;
	}
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public enum KeyCode { None = 0, Escape = 27 }

public struct Touch {
	public Vector2 position;
	public TouchPhase phase;

	public Touch (Vector2 position, TouchPhase phase) {
		this.position = position;
		this.phase = phase;
	}
}

/// <summary>
/// The fingers held stay from frame to frame: one that began or moved is stationary in the next
/// frame, one that ended is gone. A click and a key last one frame. y runs from the bottom.
/// </summary>
public static class Input {
	private static List<Touch> touches = new List<Touch>();
	private static KeyCode keyDown;
	internal static bool clicked;
	public static Vector3 mousePosition;

	public static int touchCount { get { return touches.Count; } }

	public static Touch GetTouch (int index) {
		return touches[index];
	}

	public static bool GetKeyDown (KeyCode key) {
		return key == keyDown;
	}

	public static void SetTouches (params Touch[] fingers) {
		touches = new List<Touch>(fingers);
	}

	public static void Click (Vector3 position) {
		mousePosition = position;
		clicked = true;
	}

	public static void PressKey (KeyCode key) {
		keyDown = key;
	}

	internal static void NextFrame () {
		touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
		touches = touches.ConvertAll(t => new Touch(t.position, TouchPhase.Stationary));
		clicked = false;
		keyDown = KeyCode.None;
	}
}

/// <summary>
/// GUI rects have y running down from the top of the screen.
/// </summary>
public static class GUI {
	public static GUISkin skin;
	public static Matrix4x4 matrix;

	public static bool Button (Rect position, string text) {
		return Input.clicked && position.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
	}

	public static void DrawTexture (Rect position, Texture2D image) {
	}
}

public static class GUIUtility {
	public static void RotateAroundPivot (float angle, Vector2 pivotPoint) {
	}
}

/// <summary>
/// The engine's own part: Load empties the scene for a new one, and Frame runs one frame.
/// </summary>
public static class Engine {
	public static void Load (string level) {
		foreach (GameObject o in GameObject.all) {
			o.destroyed = true;
		}
		GameObject.all.Clear();
		if (!Application.levels.Contains(level)) {
			Application.levels.Add(level);
		}
		Application.loadedLevelName = level;
		Application.levelToLoad = null;
	}

	/// <summary>
	/// Calls Start of every enabled behaviour not yet started, then Update, LateUpdate and OnGUI
	/// of the enabled ones, each by name, and advances the time by deltaTime.
	/// </summary>
	public static void Frame () {
		List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		foreach (GameObject o in GameObject.all) {
			foreach (Component c in o.components) {
				if (c is MonoBehaviour) {
					behaviours.Add((MonoBehaviour)c);
				}
			}
		}
		foreach (MonoBehaviour b in behaviours) {
			if (b && b.enabled && !b.started) {
				b.started = true;
				Call(b, "Start");
			}
		}
		foreach (string method in new[] { "Update", "LateUpdate", "OnGUI" }) {
			foreach (MonoBehaviour b in behaviours) {
				if (b && b.enabled && b.started) {
					Call(b, method);
				}
			}
		}
		Time.time += Time.deltaTime;
		Input.NextFrame();
	}

	private static void Call (MonoBehaviour b, string method) {
		MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (m != null) {
			m.Invoke(b, null);
		}
	}
}
}
