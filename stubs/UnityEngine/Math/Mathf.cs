// Stand-in for UnityEngine.Mathf (Unity can't be had here): the float math src calls.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = MathF.PI;
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		// Float overloads only: src calls Max(0, f) and Clamp(f, 1, 3), which must bind here.
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0f, 1f);
		public static int RoundToInt(float f) => (int)MathF.Round(f); // to even at .5, like Unity
		public static float Ceil(float f) => MathF.Ceiling(f);
		public static float Sqrt(float f) => MathF.Sqrt(f);
		public static float Pow(float f, float p) => MathF.Pow(f, p);
		public static float Sin(float f) => MathF.Sin(f);
		public static float Cos(float f) => MathF.Cos(f);
		public static float Tan(float f) => MathF.Tan(f);
		public static float Asin(float f) => MathF.Asin(f);
		public static float Acos(float f) => MathF.Acos(f);
		public static float Atan(float f) => MathF.Atan(f);
		public static float Abs(float f) => MathF.Abs(f);
		public static float Sign(float f) => f >= 0f ? 1f : -1f;

		// Gradient noise on the integer lattice (hashed gradients, quintic fade), scaled to about 0..1 like Unity's.
		public static float PerlinNoise(float x, float y)
		{
			int ix = (int)MathF.Floor(x), iy = (int)MathF.Floor(y);
			float fx = x - ix, fy = y - iy, u = Fade(fx), v = Fade(fy);
			float a = Lerp(Grad(ix, iy, fx, fy), Grad(ix + 1, iy, fx - 1f, fy), u);
			float b = Lerp(Grad(ix, iy + 1, fx, fy - 1f), Grad(ix + 1, iy + 1, fx - 1f, fy - 1f), u);
			return Clamp01(0.5f + 0.7071f * Lerp(a, b, v));
		}

		static float Fade(float t) => t * t * t * (t * (t * 6f - 15f) + 10f);

		static float Grad(int ix, int iy, float dx, float dy)
		{
			uint h = (uint)ix * 0x27d4eb2dU ^ (uint)iy * 0x165667b1U;
			h ^= h >> 15;
			h *= 0x85ebca6bU;
			h ^= h >> 13;
			float ang = (h & 0xffff) * (2f * MathF.PI / 65536f);
			return MathF.Cos(ang) * dx + MathF.Sin(ang) * dy;
		}

		internal static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v; // invisible to src, so no capture
		internal static bool Approximately(float a, float b) => MathF.Abs(b - a) < MathF.Max(1e-6f * MathF.Max(MathF.Abs(a), MathF.Abs(b)), 1.1e-44f);
	}
}
