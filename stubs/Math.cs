// Stand-in for the Unity engine, part 1 of 3: its value types and maths (Vector2, Vector3,
// Quaternion, Matrix4x4, Rect, Mathf, Random). Not Unity; a plain replacement that the scripts run on.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
		public static Vector3 operator *(float k, Vector3 a) => a * k;
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	/// <summary>Rotations, with Unity's Euler order: z, then x, then y.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		const float Deg = 180 / MathF.PI;

		static Quaternion Axis(Vector3 a, float degrees)
		{
			float s = MathF.Sin(degrees / Deg / 2);
			return new Quaternion(a.x * s, a.y * s, a.z * s, MathF.Cos(degrees / Deg / 2));
		}

		public static Quaternion Euler(float x, float y, float z) => Axis(Vector3.up, y) * Axis(Vector3.right, x) * Axis(Vector3.forward, z);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		/// <summary>
		/// A zero vector gives NaN angles in this stub, from the division by a zero magnitude;
		/// Unity logs a message and returns the identity instead.
		/// </summary>
		public static Quaternion LookRotation(Vector3 f) => Euler(-MathF.Asin(f.y / f.magnitude) * Deg, MathF.Atan2(f.x, f.z) * Deg, 0);

		public Vector3 eulerAngles => new Vector3(Wrap(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
			Wrap(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Wrap(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

		static float Wrap(float radians) => (radians * Deg % 360 + 360) % 360;

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = d < 0 ? -1 : 1;
			float angle = MathF.Acos(MathF.Min(d * sign, 1)), ka = 1 - t, kb = t * sign;
			if (angle > 1e-4f)
			{
				ka = MathF.Sin(ka * angle) / MathF.Sin(angle);
				kb = MathF.Sin(t * angle) / MathF.Sin(angle) * sign;
			}
			return new Quaternion(a.x * ka + b.x * kb, a.y * ka + b.y * kb, a.z * ka + b.z * kb, a.w * ka + b.w * kb);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	/// <summary>Only translation, rotation and scale, which is all that TRS builds.</summary>
	public struct Matrix4x4
	{
		Vector3 t, s;
		Quaternion r;
		public static Matrix4x4 TRS(Vector3 t, Quaternion r, Vector3 s) => new Matrix4x4 { t = t, r = r, s = s };
		public Vector3 MultiplyPoint(Vector3 p) => t + r * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		/// <summary>
		/// Prints up to two decimals and drops trailing zeros, so 100 prints as 100, where Unity's
		/// Rect always prints two decimals, as 100.00.
		/// </summary>
		public override string ToString() => $"(x:{x:0.##}, y:{y:0.##}, width:{width:0.##}, height:{height:0.##})";
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		/// <summary>max is exclusive; an empty range gives min.</summary>
		public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
	}
}
