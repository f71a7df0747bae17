namespace LockStep
{
    /// <summary>
    /// The lockstep random source: every peer seeded alike draws the same numbers in the same order.
    /// A 32-bit xorshift generator; unlike UnityEngine.Random its sequence does not depend on the
    /// platform or on render-side draws.
    /// </summary>
    public static class LSRandom
    {
        private static uint s_state = 2463534242u;

        public static void SetSeed(int seed)
        {
            s_state = (uint)seed;
            // Zero would stay zero forever.
            if (s_state == 0)
            {
                s_state = 2463534242u;
            }
        }

        private static uint Next()
        {
            uint x = s_state;
            x ^= x << 13;
            x ^= x >> 17;
            x ^= x << 5;
            s_state = x;
            return x;
        }

        /// <summary>
        /// [min, max), or min when max &lt;= min.
        /// </summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return min + (int)(Next() % (uint)(max - min));
        }

        /// <summary>
        /// [min, max].
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>
        /// [0, 1].
        /// </summary>
        public static float value
        {
            get { return (Next() >> 8) / 16777215f; }
        }

        /// <summary>
        /// [0, 1).
        /// </summary>
        public static float Frand()
        {
            return (Next() >> 8) / 16777216f;
        }

        /// <summary>
        /// [0, 1], like value.
        /// </summary>
        public static float Frand2()
        {
            return value;
        }
    }
}
