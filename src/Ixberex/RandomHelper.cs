namespace Ixberex
{
    /// <summary>
    /// Random numbers from UnityEngine.Random.
    /// </summary>
    public static class RandomHelper
    {
        /// <summary>
        /// max is excluded, as in Unity's int Range; Range(0, 0) gives 0.
        /// </summary>
        public static int Range(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>
        /// Both ends are included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return UnityEngine.Random.Range(min, max);
        }
    }
}
