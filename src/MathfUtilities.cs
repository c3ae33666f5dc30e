using UnityEngine;

namespace Stuff
{
    public class MathfUtilities
    {
        /// <summary>
        /// 0 at t = 0 and t = 1, 1 at t = 0.5, smooth on both sides; t is clamped to 0..1.
        /// </summary>
        public static float SmoothHill(float t)
        {
            return Mathf.Sin(Mathf.Clamp01(t) * Mathf.PI);
        }

        /// <summary>
        /// Rises from 0 at t = 0 to 1 at t = 1 and arrives there with no speed left; t is clamped.
        /// </summary>
        public static float SmoothEnd01(float t)
        {
            float rest = 1 - Mathf.Clamp01(t);
            return 1 - rest * rest;
        }

        /// <summary>
        /// Three Perlin noise values, one for each pair of the point's axes, each in 0..1.
        /// </summary>
        public static Vector3 PerlinNoise3d(Vector3 point)
        {
            return new Vector3(
                Mathf.PerlinNoise(point.y, point.z),
                Mathf.PerlinNoise(point.z, point.x),
                Mathf.PerlinNoise(point.x, point.y));
        }
    }
}
