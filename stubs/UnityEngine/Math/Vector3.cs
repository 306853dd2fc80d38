// Stand-in for UnityEngine.Vector3 (Unity can't be had here): the value type with the math src calls.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y)
		{
			this.x = x;
			this.y = y;
			z = 0f;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		// Single overloads only: src passes its Vector2D here through Vector2D's implicit conversion to Vector3.
		public static Vector3 Normalize(Vector3 v)
		{
			float m = v.magnitude;
			return m > 1e-5f ? new Vector3(v.x / m, v.y / m, v.z / m) : zero;
		}

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);

		/// <summary>
		/// Unity makes right, normalized, sqrMagnitude, Cross, Scale, Lerp, Distance, Min and Max
		/// public; here they are internal.
		/// </summary>
		internal static Vector3 right => new Vector3(1f, 0f, 0f);
		internal Vector3 normalized => Normalize(this);
		internal float sqrMagnitude => x * x + y * y + z * z;
		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		internal static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		/// <summary>
		/// Unity offers unary -, / and float * Vector3 operators in place of Neg, Div and Mul.
		/// </summary>
		internal static Vector3 Neg(Vector3 v) => new Vector3(-v.x, -v.y, -v.z);
		internal static Vector3 Div(Vector3 v, float d) => new Vector3(v.x / d, v.y / d, v.z / d);
		internal static Vector3 Mul(float d, Vector3 v) => v * d;
		internal static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(MathF.Min(a.x, b.x), MathF.Min(a.y, b.y), MathF.Min(a.z, b.z));
		internal static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(MathF.Max(a.x, b.x), MathF.Max(a.y, b.y), MathF.Max(a.z, b.z));
	}
}
