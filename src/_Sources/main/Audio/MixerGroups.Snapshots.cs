using UnityEngine.Audio;

namespace Audio
{
	public partial class MixerGroups
	{
		// takes the mixer's snapshot of that name when none is assigned
		private static AudioMixerSnapshot GetDefaultSnapshot (ref AudioMixerSnapshot snapshot, AudioMixer mixer, string snapshotName)
		{
			if (snapshot == null && mixer != null)
			{
				snapshot = mixer.FindSnapshot (snapshotName);
			}
			return snapshot;
		}
	}
}
