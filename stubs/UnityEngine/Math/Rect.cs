// Stand-in for UnityEngine.Rect (Unity can't be had here): src reads width/height of RectTransform.rect.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		/// <summary>
		/// Unity makes x, y and the constructor public; here they're internal.
		/// </summary>
		internal float x;
		internal float y;

		internal Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float width { get; internal set; }
		public float height { get; internal set; }

		internal Vector2 min => new Vector2(x, y);
		internal Vector2 max => new Vector2(x + width, y + height);
		internal Vector2 center => new Vector2(x + width * 0.5f, y + height * 0.5f);
		internal bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}
}
