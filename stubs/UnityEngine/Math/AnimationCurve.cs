// Stand-in for UnityEngine.AnimationCurve and Keyframe (Unity can't be had here): keys evaluated by cubic Hermite, as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public Keyframe(float time, float value) : this(time, value, 0f, 0f)
		{
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}

		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
	}

	[Serializable]
	public class AnimationCurve
	{
		readonly List<Keyframe> m_keys = new List<Keyframe>();

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		// Copies in and out, like Unity's; sorted by time.
		internal Keyframe[] keys
		{
			get { return m_keys.ToArray(); }
			set
			{
				m_keys.Clear();
				if (value != null)
					m_keys.AddRange(value);
				m_keys.Sort((p, q) => p.time.CompareTo(q.time));
			}
		}

		internal int length => m_keys.Count;

		// Returns the new key's index, or -1 if a key already sits at that time (Unity's rule).
		public int AddKey(Keyframe key)
		{
			int i = 0;
			while (i < m_keys.Count && m_keys[i].time < key.time)
				i++;
			if (i < m_keys.Count && m_keys[i].time == key.time)
				return -1;
			m_keys.Insert(i, key);
			return i;
		}

		// Sets both tangents of key i from its neighbours' slopes: weight 0 is their plain average; weight in [-1, 1]
		// leans toward the incoming (+1) or outgoing (-1) slope. An end key takes its one slope.
		public void SmoothTangents(int index, float weight)
		{
			if (index < 0 || index >= m_keys.Count)
				return;
			Keyframe k = m_keys[index];
			bool hasIn = index > 0, hasOut = index < m_keys.Count - 1;
			float sIn = hasIn ? Slope(m_keys[index - 1], k) : 0f, sOut = hasOut ? Slope(k, m_keys[index + 1]) : 0f;
			if (!hasIn)
				sIn = sOut;
			if (!hasOut)
				sOut = sIn;
			float w = Mathf.Clamp(weight, -1f, 1f);
			k.inTangent = k.outTangent = sIn * (1f + w) * 0.5f + sOut * (1f - w) * 0.5f;
			m_keys[index] = k;
		}

		static float Slope(Keyframe a, Keyframe b) => b.time > a.time ? (b.value - a.value) / (b.time - a.time) : 0f;

		// Clamped outside the key range; an infinite tangent makes the segment a step.
		public float Evaluate(float time)
		{
			int n = m_keys.Count;
			if (n == 0)
				return 0f;
			if (time <= m_keys[0].time)
				return m_keys[0].value;
			if (time >= m_keys[n - 1].time)
				return m_keys[n - 1].value;
			int i = 1;
			while (m_keys[i].time < time)
				i++;
			Keyframe a = m_keys[i - 1], b = m_keys[i];
			float dt = b.time - a.time, m0 = a.outTangent * dt, m1 = b.inTangent * dt;
			if (float.IsInfinity(m0) || float.IsInfinity(m1))
				return a.value;
			float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * m0 + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * m1;
		}
	}
}
