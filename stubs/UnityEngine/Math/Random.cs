// Stand-in for the engine's Random (UnityEngine.Random) math type.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		// The upper bound is excluded; with max below min the result lies in (max, min].
		public static int Range(int min, int max)
		{
			if (max > min) return rng.Next(min, max);
			return max == min ? min : max + 1 + rng.Next(min - max);
		}

		// Both bounds are included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * (rng.Next(0x1000001) / (float)0x1000000);
		}
	}
}
