// Stand-in for UnityEngine.Random (Unity can't be had here): random floats from one shared System.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_rng = new System.Random();

		// Both ends may come out, as in Unity.
		public static float Range(float min, float max) => min + (float)s_rng.NextDouble() * (max - min);

		internal static void InitState(int seed) => s_rng = new System.Random(seed);
	}
}
