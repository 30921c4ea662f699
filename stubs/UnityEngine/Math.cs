// Stand-in for Unity's maths types (UnityEngine): Vector2, Vector3, Quaternion, Mathf, Color and
// Random, with Unity's conventions (left-handed, degrees, Euler order Z then X then Y).
// Only the members that the game, the example and the tests use.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		internal N.Vector3 N { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		internal N.Quaternion q;

		Quaternion(N.Quaternion q) { this.q = q; }

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		const float Rad = (float)(Math.PI / 180.0);

		/// <summary>Rotates z degrees around z, then x around x, then y around y.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
		}

		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		/// <summary>Faces forward with the world's up kept upright (the only up the callers pass).</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			float h = (float)Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
			float yaw = (float)Math.Atan2(forward.x, forward.z) / Rad;
			float pitch = -(float)Math.Atan2(forward.y, h) / Rad;
			return Euler(pitch, yaw, 0);
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

		internal static Quaternion Inverse(Quaternion a) { return new Quaternion(N.Quaternion.Inverse(a.q)); }

		public Vector3 eulerAngles
		{
			get {
				Vector3 cx = this * new Vector3(1, 0, 0);
				Vector3 cy = this * new Vector3(0, 1, 0);
				Vector3 cz = this * new Vector3(0, 0, 1);
				float sx = Mathf.Clamp(-cz.y, -1f, 1f);
				float x = (float)Math.Asin(sx);
				float y, z;
				if (Math.Abs(sx) < 0.99999f) {
					y = (float)Math.Atan2(cz.x, cz.z);
					z = (float)Math.Atan2(cx.y, cy.y);
				} else {
					y = (float)Math.Atan2(-cx.z, cx.x);
					z = 0;
				}
				return new Vector3(Wrap(x / Rad), Wrap(y / Rad), Wrap(z / Rad));
			}
		}

		static float Wrap(float a)
		{
			a %= 360f;
			if (a < 0) a += 360f;
			if (a >= 359.9999f) a = 0;
			return a;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(N.Quaternion.Concatenate(b.q, a.q)); }

		public static Vector3 operator *(Quaternion r, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.N, r.q)); }

		public override string ToString() { return eulerAngles.ToString(); }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }

		/// <summary>Lerps the shortest way round, across 360 degrees.</summary>
		public static float LerpAngle(float a, float b, float t)
		{
			float d = (b - a) % 360f;
			if (d < 0) d += 360f;
			if (d > 180f) d -= 360f;
			return a + d * Clamp(t, 0f, 1f);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Random
	{
		static System.Random rnd = new System.Random();

		public static void InitState(int seed) { rnd = new System.Random(seed); }

		/// <summary>The upper bound is excluded, unless it is not above the lower one.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rnd.Next(min, max); }

		/// <summary>Both bounds are included.</summary>
		public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
	}
}
