// Stand-in for UnityEngine.Vector2 (Unity can't be had here): the value type with the math src calls.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);
		public Vector2 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1e-5f ? new Vector2(x / m, y / m) : zero;
			}
		}

		public void Scale(Vector2 s)
		{
			x *= s.x;
			y *= s.y;
		}

		public static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
		public static float Distance(Vector2 a, Vector2 b) => Sub(a, b).magnitude;
		public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		// Unity drops z; src assigns a Vector3 to RectTransform.anchorMin/anchorMax.
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		/// <summary>
		/// Unity makes these two public; here they are internal.
		/// </summary>
		internal float magnitude => MathF.Sqrt(x * x + y * y);
		internal float sqrMagnitude => x * x + y * y;
		/// <summary>
		/// Unity offers operators - and / in place of Sub and Div.
		/// </summary>
		internal static Vector2 Sub(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		internal static Vector2 Div(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
	}
}
