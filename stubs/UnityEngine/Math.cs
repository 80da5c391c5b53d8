// Stand-in for the Unity engine (UnityEngine): the vector, rectangle and number types that the
// scripts use. Plain; see README.md.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }

		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01 (t); }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		// Equal within a small tolerance, as Unity compares vectors.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public override string ToString () { return FormattableString.Invariant ($"({x:0.#}, {y:0.#}, {z:0.#})"); }
	}

	// Rotation as angles in degrees.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	// A move and a scale; the scripts turn nothing with it.
	public struct Matrix4x4 {
		Vector3 position, scale;
		public static Matrix4x4 TRS (Vector3 position, Quaternion rotation, Vector3 scale) { return new Matrix4x4 { position = position, scale = scale }; }
		internal Vector2 Inverse (Vector2 p) { return new Vector2 ((p.x - position.x) / scale.x, (p.y - position.y) / scale.y); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public static class Mathf {
		public const float PI = MathF.PI;
		public static float Atan2 (float y, float x) { return MathF.Atan2 (y, x); }
		/// <summary>
		/// Math.Clamp throws when min is above max; Unity's Mathf.Clamp does not throw and returns
		/// a value for any bounds.
		/// </summary>
		public static float Clamp (float value, float min, float max) { return Math.Clamp (value, min, max); }
		public static float Clamp01 (float value) { return Clamp (value, 0, 1); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		/// <summary>
		/// NextDouble is below 1, so max itself is never returned, while Unity's float Range may
		/// return max.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}
}
