using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LanroTra.ObjectToFill.Place
{
    /// <summary>
    /// Grid arithmetic the box sides share.
    /// </summary>
    public static class HelperClasses
    {
        /// <summary>
        /// How many whole cells of the given size the value spans.
        /// </summary>
        public static int ValueInHowMuchGrid(float value, float gridSize)
        {
            return Mathf.FloorToInt(value / gridSize);
        }

        /// <summary>
        /// The mean height of the colliders' centres.
        /// </summary>
        public static float GetCenterPosFromList(List<BoxCollider> colliders)
        {
            return colliders.Count == 0 ? 0 : colliders.Average(collider => collider.WorldBounds.center.y);
        }
    }
}
