// Stand-in for the Unity engine (UnityEngine): objects, components and messages, as the game's
// scripts call them. Nothing is drawn and there is no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

/// <summary>
/// Base of every engine object; a destroyed one compares equal to null and reads as false.
/// </summary>
public class Object {
	public string name;
	internal bool destroyed;

	internal virtual bool alive { get { return !destroyed; } }

	public static implicit operator bool (Object o) {
		return !ReferenceEquals(o, null) && o.alive;
	}

	public static bool operator == (Object a, Object b) {
		bool aLive = a, bLive = b;
		return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
	}

	public static bool operator != (Object a, Object b) {
		return !(a == b);
	}

	public override bool Equals (object o) {
		return base.Equals(o);
	}

	public override int GetHashCode () {
		return base.GetHashCode();
	}

	/// <summary>
	/// The first component of that type on a live object, or null.
	/// </summary>
	public static Object FindObjectOfType (Type type) {
		foreach (GameObject o in GameObject.all) {
			Component c = o ? o.GetComponent(type) : null;
			if (c != null) {
				return c;
			}
		}
		return null;
	}

	/// <summary>
	/// Destroying an object destroys its children too; neither is run or found again.
	/// </summary>
	public static void Destroy (Object o) {
		o.destroyed = true;
		if (o is GameObject go) {
			foreach (Transform child in go.transform) {
				Destroy(child.gameObject);
			}
		}
	}
}

public class Component : Object {
	public GameObject gameObject;

	internal override bool alive { get { return !destroyed && gameObject.alive; } }

	public Transform transform { get { return gameObject.transform; } }
	public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
	public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
	public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }

	public Component GetComponent (Type type) {
		return gameObject.GetComponent(type);
	}

	public void SendMessage (string methodName, SendMessageOptions options) {
		gameObject.SendMessage(methodName, null, options);
	}

	public void SendMessage (string methodName, object value, SendMessageOptions options) {
		gameObject.SendMessage(methodName, value, options);
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	public static void print (object message) {
		Console.WriteLine(message);
	}
}

public class GameObject : Object {
	internal static readonly List<GameObject> all = new List<GameObject>();
	internal readonly List<Component> components = new List<Component>();
	public Transform transform;

	public GameObject (string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		all.Add(this);
	}

	public T AddComponent<T> () where T : Component, new() {
		T c = new T();
		c.gameObject = this;
		c.name = name;
		components.Add(c);
		return c;
	}

	public Component GetComponent (Type type) {
		return components.Find(c => c && type.IsInstanceOfType(c));
	}

	public static GameObject Find (string name) {
		return all.Find(o => o && o.name == name);
	}

	/// <summary>
	/// Calls the method of that name on each MonoBehaviour of the object, the value converted to
	/// its parameter type.
	/// </summary>
	public void SendMessage (string methodName, object value, SendMessageOptions options) {
		int count = value == null ? 0 : 1;
		foreach (Component c in components.ToArray()) {
			if (!(c is MonoBehaviour) || !c) {
				continue;
			}
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				ParameterInfo[] p = m.GetParameters();
				if (m.Name == methodName && p.Length == count) {
					m.Invoke(c, count == 0 ? null : new object[] { Convert.ChangeType(value, p[0].ParameterType, CultureInfo.InvariantCulture) });
					break;
				}
			}
		}
	}
}

/// <summary>
/// A child's position is its parent's plus its localPosition; the parents' rotation is ignored, so
/// rotation and localRotation are the same angles, read back within 0..360.
/// </summary>
public class Transform : Component, IEnumerable {
	private Transform parentTransform;
	private readonly List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Quaternion localRotation;

	public Transform parent {
		get { return parentTransform; }
		set {
			if (parentTransform is not null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = value;
			if (value is not null) {
				value.children.Add(this);
			}
		}
	}

	public Vector3 position {
		get { return parentTransform is not null ? parentTransform.position + localPosition : localPosition; }
		set { localPosition = parentTransform is not null ? value - parentTransform.position : value; }
	}

	public Quaternion rotation {
		get { return localRotation; }
		set { localRotation = value; }
	}

	public Vector3 eulerAngles {
		get { return localRotation.eulerAngles; }
		set { localRotation.eulerAngles = value; }
	}

	public void Rotate (Vector3 angles) {
		eulerAngles = eulerAngles + angles;
	}

	public Transform FindChild (string name) {
		return children.Find(c => c && c.gameObject.name == name);
	}

	public IEnumerator GetEnumerator () {
		return children.FindAll(c => c).GetEnumerator();
	}
}

public class Renderer : Component {
	public bool enabled = true;
}

/// <summary>
/// Only holds what the scripts set and read; setting position or rotation moves its transform.
/// </summary>
public class Rigidbody : Component {
	public bool freezeRotation;
	public Vector3 angularVelocity;

	public Vector3 position {
		get { return transform.position; }
		set { transform.position = value; }
	}

	public Quaternion rotation {
		get { return transform.rotation; }
		set { transform.rotation = value; }
	}
}

public class Camera : Behaviour {
	public float fov = 60;

	/// <summary>
	/// The first enabled camera.
	/// </summary>
	public static Camera main {
		get {
			foreach (GameObject o in GameObject.all) {
				Camera c = o ? (Camera)o.GetComponent(typeof(Camera)) : null;
				if (c != null && c.enabled) {
					return c;
				}
			}
			return null;
		}
	}
}

public class GUITexture : Behaviour {
	public Rect pixelInset;

	/// <summary>
	/// Whether a screen point, y from the bottom, lies on the texture: its transform's position is
	/// in screen fractions and pixelInset is added to it in pixels.
	/// </summary>
	public bool HitTest (Vector3 screenPosition) {
		Vector3 p = transform.position;
		Rect r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		return r.Contains(screenPosition.x, screenPosition.y);
	}
}

public class GUIText : Behaviour {
	public string text = "";
}

public class Texture2D : Object {
}

public class GUISkin : Object {
}
}
