// Stand-in for Unity's RenderSettings and AmbientMode (Unity can't be had here): keeps the ambient light settings; nothing is lit.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Rendering.AmbientMode ambientMode { get; set; }
		public static Color ambientSkyColor { get; set; }
		public static Color ambientEquatorColor { get; set; }
		public static Color ambientGroundColor { get; set; }
		public static float ambientIntensity { get; set; }
	}
}

namespace UnityEngine.Rendering
{
	public enum AmbientMode
	{
		Trilight = 1
	}
}
