// Stand-in for the engine's Random: static helpers over one System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static global::System.Random rng = new global::System.Random();

        /// <summary>
        /// The generator is System.Random, so a given seed gives a different sequence from Unity's
        /// own xorshift-based generator; a seed repeats its sequence only within this stub.
        /// </summary>
        public static void InitState(int seed)
        {
            rng = new global::System.Random(seed);
        }

        // 0..1 with both ends included (2^24 + 1 evenly spaced values, each exact in float).
        public static float value
        {
            get { return (float)(rng.Next(0, 16777217) / 16777216.0); }
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
            {
                return minInclusive;
            }
            return rng.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }
    }
}
