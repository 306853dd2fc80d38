// Stand-in for Unity's QualitySettings (Unity can't be had here): the six levels of Unity's default project (0 Fastest .. 5 Fantastic), current level kept; nothing changes in rendering.
namespace UnityEngine
{
	public static class QualitySettings
	{
		private const int c_levelCount = 6;
		private static int s_level;

		public static int GetQualityLevel()
		{
			return s_level;
		}

		public static void SetQualityLevel(int index)
		{
			s_level = System.Math.Clamp(index, 0, c_levelCount - 1);
		}

		public static void IncreaseLevel(bool applyExpensiveChanges)
		{
			SetQualityLevel(s_level + 1);
		}

		public static void DecreaseLevel(bool applyExpensiveChanges)
		{
			SetQualityLevel(s_level - 1);
		}
	}
}
