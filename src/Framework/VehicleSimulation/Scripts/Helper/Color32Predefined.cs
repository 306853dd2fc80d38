/*
 * Shared 8-bit-per-channel colour constants. Each is fully opaque (alpha 255) except the two
 * transparent ones, whose alpha is 0. As static readonly fields they are created once when the
 * class is first used.
 */
using UnityEngine;

namespace Helper {
	public static class Color32Predefined {
		public static readonly Color32 white 		= new Color32 (255, 255, 255, 255);
		public static readonly Color32 whiteTransparent = new Color32 (255, 255, 255, 0);
		public static readonly Color32 black 		= new Color32 (0, 0, 0, 255);
		public static readonly Color32 blackTransparent = new Color32 (0, 0, 0, 0);
		public static readonly Color32 red	 		= new Color32 (255, 0, 0, 255);
		public static readonly Color32 blue	 		= new Color32 (0, 0, 255, 255);
		public static readonly Color32 green	 	= new Color32 (0, 255, 0, 255);
		public static readonly Color32 magenta  	= new Color32 (255, 0, 255, 255);
		public static readonly Color32 cyan	 		= new Color32 (0, 255, 255, 255);
		public static readonly Color32 yellow	 	= new Color32 (255, 255, 0, 255);
	}
}
