// Stand-in for UnityEngine.Color and Color32 (Unity can't be had here): the colour values and math src calls.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color red => new Color(1f, 0f, 0f);
		public static Color green => new Color(0f, 1f, 0f);
		public static Color blue => new Color(0f, 0f, 1f);
		public static Color yellow => new Color(1f, 0.92156863f, 0.015686275f); // Unity's yellow, not (1, 1, 0)
		public static Color grey => new Color(0.5f, 0.5f, 0.5f);
		public static Color black => new Color(0f, 0f, 0f);
		public static Color clear => new Color(0f, 0f, 0f, 0f);

		public static void RGBToHSV(Color c, out float h, out float s, out float v)
		{
			float max = MathF.Max(c.r, MathF.Max(c.g, c.b)), d = max - MathF.Min(c.r, MathF.Min(c.g, c.b));
			v = max;
			s = max > 0f ? d / max : 0f;
			if (d <= 0f)
				h = 0f;
			else if (max == c.r)
				h = (c.g - c.b) / d / 6f;
			else if (max == c.g)
				h = ((c.b - c.r) / d + 2f) / 6f;
			else
				h = ((c.r - c.g) / d + 4f) / 6f;
			if (h < 0f)
				h += 1f;
		}

		// Hue wraps around (src adds random variance to it); s and v are used as given.
		public static Color HSVToRGB(float h, float s, float v)
		{
			h = (h - MathF.Floor(h)) * 6f;
			int i = (int)h % 6;
			float f = h - MathF.Floor(h), p = v * (1f - s), q = v * (1f - s * f), t = v * (1f - s * (1f - f));
			switch (i)
			{
				case 0: return new Color(v, t, p);
				case 1: return new Color(q, v, p);
				case 2: return new Color(p, v, t);
				case 3: return new Color(p, q, v);
				case 4: return new Color(t, p, v);
				default: return new Color(v, p, q);
			}
		}

		public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		public static Color operator *(Color c, float d) => new Color(c.r * d, c.g * d, c.b * d, c.a * d);
		public static Color operator *(float d, Color c) => c * d;

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);

		internal static Color white => new Color(1f, 1f, 1f);
		internal static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
	}

	[Serializable]
	public struct Color32
	{
		internal byte r;
		internal byte g;
		internal byte b;
		internal byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>
		/// Unity converts between Color and Color32 with implicit operators and has public r, g, b
		/// and a fields. Here the conversion goes through these internal methods, and the fields
		/// are internal.
		/// </summary>
		internal static Color32 FromColor(Color c) => new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
		internal static Color ToColor(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		static byte Byte(float f) => (byte)MathF.Round(Mathf.Clamp01(f) * 255f);
	}
}
