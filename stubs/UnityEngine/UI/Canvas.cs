// Stand-in for Unity UI's Canvas, CanvasGroup and CanvasScaler (Unity can't be had here): a root canvas covers the
// screen (it drives its RectTransform to the screen size, scale 1); a group keeps alpha, interactable and blocksRaycasts.
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		internal bool isRootCanvas
		{
			get { return transform.m_parent == null || Of(transform.m_parent) == null; }
		}

		// the nearest enabled canvas on t or above it
		internal static Canvas Of(Transform t)
		{
			for (; t != null; t = t.m_parent)
			{
				var canvas = t.gameObject.GetComponent<Canvas>();
				if (canvas != null && canvas.enabled)
				{
					return canvas;
				}
			}
			return null;
		}

		void OnEnable()
		{
			Animate();
		}

		// as Unity lays out a screen-space root canvas: anchored at the screen's corner, the screen's size, pivot in the middle
		internal override void Animate()
		{
			var rect = transform as RectTransform;
			if (rect != null && isRootCanvas)
			{
				var size = new Vector2(Screen.width, Screen.height);
				rect.m_anchorMin = Vector2.zero;
				rect.m_anchorMax = Vector2.zero;
				rect.m_pivot = new Vector2(0.5f, 0.5f);
				rect.m_sizeDelta = size;
				rect.m_anchoredPosition = size * 0.5f;
			}
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		float m_alpha = 1f;
		bool m_interactable = true;
		bool m_blocksRaycasts = true;

		public float alpha
		{
			get { return m_alpha; }
			set { m_alpha = value; }
		}

		public bool interactable
		{
			get { return m_interactable; }
			set { m_interactable = value; }
		}

		public bool blocksRaycasts
		{
			get { return m_blocksRaycasts; }
			set { m_blocksRaycasts = value; }
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>
	/// Does no scaling, unlike Unity's, which sets the canvas scale factor by its scale mode.
	/// </summary>
	[RequireComponent(typeof(Canvas))]
	public sealed class CanvasScaler : Behaviour
	{
	}
}
