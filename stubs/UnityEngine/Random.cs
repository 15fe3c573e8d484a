// Stand-in for the Unity engine (UnityEngine.Random): a seeded pseudo-random source (Range with max exclusive for ints, inclusive for floats).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random source = new System.Random();

        public static void InitState(int seed) { source = new System.Random(seed); }

        public static float value { get { return (float)source.NextDouble(); } }

        public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }

        public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
    }
}
