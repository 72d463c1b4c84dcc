// Stand-in for UnityEngine.Random (the Unity engine is not available here): a seedable generator.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _rng = new System.Random();

        /// <summary>Seeds the generator (the host and tests use it for repeatable runs).</summary>
        public static void InitState(int seed) { _rng = new System.Random(seed); }

        /// <summary>An int from min up to but not including max (min when max is not above it).</summary>
        public static int Range(int min, int max) => max <= min ? min : _rng.Next(min, max);

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max) => min + (float)_rng.NextDouble() * (max - min);

        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = _rng.NextDouble() * System.Math.PI * 2, r = System.Math.Sqrt(_rng.NextDouble());
                return new Vector2((float)(r * System.Math.Cos(a)), (float)(r * System.Math.Sin(a)));
            }
        }
    }
}
