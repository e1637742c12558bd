// Stand-in for the Unity engine (UnityEngine): the vectors, angles, rectangles and maths the game's
// scripts use.
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;

	public Vector2 (float x, float y) {
		this.x = x;
		this.y = y;
	}

	public static Vector2 zero { get { return new Vector2(0, 0); } }

	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

	public static Vector2 operator + (Vector2 a, Vector2 b) {
		return new Vector2(a.x + b.x, a.y + b.y);
	}

	public static Vector2 operator - (Vector2 a, Vector2 b) {
		return new Vector2(a.x - b.x, a.y - b.y);
	}

	public static float Distance (Vector2 a, Vector2 b) {
		return (a - b).magnitude;
	}

	public static implicit operator Vector3 (Vector2 v) {
		return new Vector3(v.x, v.y, 0);
	}
}

public struct Vector3 {
	public float x, y, z;

	public Vector3 (float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

	public static Vector3 operator + (Vector3 a, Vector3 b) {
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static Vector3 operator - (Vector3 a, Vector3 b) {
		return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public static Vector3 operator * (Vector3 a, float d) {
		return new Vector3(a.x * d, a.y * d, a.z * d);
	}
}

/// <summary>
/// Holds a rotation as Euler angles, each read back within 0..360.
/// </summary>
public struct Quaternion {
	private Vector3 angles;

	public Vector3 eulerAngles {
		get { return angles; }
		set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
	}

	private static float Wrap (float degrees) {
		float d = degrees % 360;
		return d < 0 ? d + 360 : d;
	}
}

public struct Rect {
	public float x, y, width, height;

	public Rect (float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public float xMin { get { return x; } }
	public float yMin { get { return y; } }

	internal bool Contains (float px, float py) {
		return px >= x && px < x + width && py >= y && py < y + height;
	}
}

/// <summary>
/// Has no fields or members in this stub, unlike Unity's Matrix4x4, which holds sixteen floats and
/// matrix operations.
/// </summary>
public struct Matrix4x4 {
}

public static class Mathf {
	public const float PI = (float)Math.PI;

	public static float Asin (float f) {
		return (float)Math.Asin(f);
	}

	/// <summary>The shortest signed turn from a to b, in -180..180 degrees.</summary>
	public static float DeltaAngle (float a, float b) {
		float d = (b - a) % 360;
		return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
	}

	public static float Lerp (float a, float b, float t) {
		return a + (b - a) * Math.Clamp(t, 0, 1);
	}
}
}
