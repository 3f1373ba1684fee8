// Stand-in for UnityEngine.Random: only the members the game's scripts call, backed by a seedable System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private const int Steps = 1 << 24;
        private static System.Random s_Rng = new System.Random();

        public static void InitState(int seed) => s_Rng = new System.Random(seed);

        // Inclusive of both 0 and 1, like Unity.
        public static float value => s_Rng.Next(Steps + 1) / (float)Steps;

        // Min inclusive, max inclusive.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = value;
            return t >= 1f ? maxInclusive : minInclusive + (maxInclusive - minInclusive) * t;
        }

        // Min inclusive, max exclusive; returns min when the range is empty.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return (int)(minInclusive + (long)(s_Rng.NextDouble() * ((long)maxExclusive - minInclusive)));
            if (minInclusive > maxExclusive) return (int)(minInclusive - (long)(s_Rng.NextDouble() * ((long)minInclusive - maxExclusive)));
            return minInclusive;
        }
    }
}
