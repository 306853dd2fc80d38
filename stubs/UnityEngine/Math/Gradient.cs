// Stand-in for UnityEngine.Gradient (Unity can't be had here): colour and alpha keys blended linearly.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public class Gradient
	{
		// Filled by the data loader, in any order; time in 0..1.
		internal List<(float time, Color color)> colorKeys = new List<(float time, Color color)>();
		internal List<(float time, float alpha)> alphaKeys = new List<(float time, float alpha)>();

		// No colour keys gives white, no alpha keys alpha 1; outside the keys the end key holds.
		public Color Evaluate(float time)
		{
			int lo, hi;
			float f;
			Color c = Color.white;
			if (Bracket(colorKeys.Count, i => colorKeys[i].time, time, out lo, out hi, out f))
				c = Color.Lerp(colorKeys[lo].color, colorKeys[hi].color, f);
			c.a = Bracket(alphaKeys.Count, i => alphaKeys[i].time, time, out lo, out hi, out f) ? Mathf.Lerp(alphaKeys[lo].alpha, alphaKeys[hi].alpha, f) : 1f;
			return c;
		}

		// The keys just below and above t (the same key at or beyond an end) and the blend factor between them.
		static bool Bracket(int n, Func<int, float> time, float t, out int lo, out int hi, out float f)
		{
			lo = hi = -1;
			f = 0f;
			if (n == 0)
				return false;
			for (int i = 0; i < n; i++)
			{
				float ti = time(i);
				if (ti <= t && (lo < 0 || ti >= time(lo)))
					lo = i;
				if (ti >= t && (hi < 0 || ti < time(hi)))
					hi = i;
			}
			if (lo < 0)
				lo = hi < 0 ? 0 : hi; // NaN t: first key
			if (hi < 0)
				hi = lo;
			float d = time(hi) - time(lo);
			if (d > 0f)
				f = (t - time(lo)) / d;
			return true;
		}
	}
}
