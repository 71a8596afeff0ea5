// Stand-in for BralelixLib.Utilities' LerpBetweenVectors: the box around a set of points.
using UnityEngine;

namespace BralelixLib.Utilities
{
    public static class LerpBetweenVectors
    {
        public static class LerpBetweenVectorList
        {
            /// <summary>The lowest and the highest corner of the box that holds all the points.</summary>
            public static Vector3[] CalculateBounds(params Vector3[] points)
            {
                Vector3 min = points[0], max = points[0];
                foreach (Vector3 p in points)
                {
                    min = Vector3.Min(min, p);
                    max = Vector3.Max(max, p);
                }
                return new[] { min, max };
            }
        }
    }
}
