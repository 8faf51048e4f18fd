// Stand-in for the Unity engine (not Unity's code): vectors, rotations, colours and the math the scripts call.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public void Normalize () {
			this = normalized;
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public override string ToString () {
			return string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		static Quaternion AxisAngle (float ax, float ay, float az, float degrees) {
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		// Unity's order: z, then x, then y
		public static Quaternion Euler (Vector3 euler) {
			return AxisAngle (0f, 1f, 0f, euler.y) * AxisAngle (1f, 0f, 0f, euler.x) * AxisAngle (0f, 0f, 1f, euler.z);
		}

		public static Quaternion Inverse (Quaternion q) {
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		public Vector3 eulerAngles {
			get {
				double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				double ex = Math.Asin (Math.Max (-1.0, Math.Min (1.0, -m12)));
				double ey, ez;
				if (Math.Abs (m12) < 0.99999) {
					ey = Math.Atan2 (m02, m22);
					ez = Math.Atan2 (m10, m11);
				} else {
					ey = Math.Atan2 (-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (double radians) {
			return (float)((radians * 180.0 / Math.PI % 360.0 + 360.0) % 360.0);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0f) * Inverse (q);
			return new Vector3 (r.x, r.y, r.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color (float r, float g, float b) : this (r, g, b, 1f) {
		}

		public static Color red { get { return new Color (1f, 0f, 0f); } }
		public static Color green { get { return new Color (0f, 1f, 0f); } }
		public static Color white { get { return new Color (1f, 1f, 1f); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>
	/// Ray has no origin or direction in this stub, unlike Unity's, which carries both.
	/// </summary>
	public struct Ray {
	}

	public static class Mathf {
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static float Clamp01 (float value) { return Math.Max (0f, Math.Min (1f, value)); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }

		public static float Repeat (float t, float length) {
			return t - (float)Math.Floor (t / length) * length;
		}

		public static float PingPong (float t, float length) {
			t = Repeat (t, length * 2f);
			return length - Math.Abs (t - length);
		}

		// Lerp along the shorter way round the circle
		public static float LerpAngle (float a, float b, float t) {
			float delta = Repeat (b - a, 360f);
			if (delta > 180f)
				delta -= 360f;
			return a + delta * Clamp01 (t);
		}
	}

	public static class Random {
		/// <summary>
		/// A fresh unseeded System.Random with no counterpart of Unity's Random.InitState, so runs
		/// cannot be repeated through this class.
		/// </summary>
		static System.Random random = new System.Random ();

		/// <summary>
		/// NextDouble stays below 1, so value never reaches 1 here, while Unity's Random.value can
		/// return 1.
		/// </summary>
		public static float value { get { return (float)random.NextDouble (); } }

		/// <summary>
		/// Likewise max itself is never returned, while Unity's float Range includes max.
		/// </summary>
		public static float Range (float min, float max) {
			return min + (max - min) * value;
		}

		// max is excluded, as in Unity
		public static int Range (int min, int max) {
			return max > min ? random.Next (min, max) : min;
		}
	}
}
