// Stand-in for Unity UI's Graphic, MaskableGraphic, Text and Image (Unity can't be had here): they keep their colour and
// text; nothing is drawn. StandIn.Host.ScreenTexts reads the texts shown.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		Color m_color = new Color(1f, 1f, 1f, 1f);

		public Color color
		{
			get { return m_color; }
			set { m_color = value; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		string m_text = string.Empty;

		public string text
		{
			get { return m_text; }
			set { m_text = value ?? string.Empty; }
		}
	}

	public class Image : MaskableGraphic
	{
	}
}
