// Stand-in for Unity's Texture and Texture2D (Unity can't be had here): a texture keeps its size and pixels; nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		// Row by row from the bottom-left pixel, like Unity; a missing pixel reads as Color.clear (a blank placeholder is all clear).
		internal Color[] m_pixels = new Color[0];

		public int width { get; internal set; }
		public int height { get; internal set; }

		// Coordinates outside the texture wrap around (Unity's default repeat mode).
		public Color GetPixel(int x, int y)
		{
			if (width <= 0 || height <= 0)
				return Color.clear;
			x = ((x % width) + width) % width;
			y = ((y % height) + height) % height;
			int index = y * width + x;
			return index < m_pixels.Length ? m_pixels[index] : Color.clear;
		}
	}
}
