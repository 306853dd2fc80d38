// Stand-in for Unity's AudioMixer, AudioMixerSnapshot and AudioMixerGroup (Unity can't be had here): snapshots are kept by name; nothing is mixed.
namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		internal AudioMixerSnapshot[] m_snapshots = new AudioMixerSnapshot[0];
		internal AudioMixerSnapshot m_currentSnapshot;

		public AudioMixerSnapshot FindSnapshot(string name)
		{
			for (int i = 0; i < m_snapshots.Length; i++)
			{
				if (m_snapshots[i] != null && m_snapshots[i].name == name)
					return m_snapshots[i];
			}
			return null;
		}

		public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
		{
			int best = -1;
			for (int i = 0; i < snapshots.Length && i < weights.Length; i++)
			{
				if (best < 0 || weights[i] > weights[best])
					best = i;
			}
			if (best >= 0)
				m_currentSnapshot = snapshots[best];
		}
	}

	public class AudioMixerSnapshot : Object
	{
	}

	public class AudioMixerGroup : Object
	{
	}
}
