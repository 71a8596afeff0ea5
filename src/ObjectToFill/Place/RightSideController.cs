/*
 * Converts a world hit point into the grid coordinates Place uses: the point goes into the grid's
 * local space, each axis is divided by the collider's x size and rounded, x and y are clamped to
 * 2..8 and z to 1..8.
 */
using LanroTra.Fridge.Boxes;
using LanroTra.Fridge.Events;
using UnityEngine;
using LanroTra.Utilities;

namespace LanroTra.ObjectToFill.Place
{
    public class RightSideController : SideController
    {
        protected override void InternalInitiaize()
        {
            base.InternalInitiaize();
        }

        protected override void InternalDeinitilize()
        {
            base.InternalDeinitilize();
        }

        public override Vector3 ProjectGridPosition(Vector3 point)
        {
            var cubeSize = boxColldier.size.x;

            var localPos = baseBoxGrid.transform.InverseTransformPoint(point);

            // Example: with a cube size of 0.5, local x 1.6 gives round(3.2) = 3, and local x 0.4
            // gives round(0.8) = 1, which is clamped up to 2.
            var xVal = Mathf.Clamp(Mathf.Round(localPos.x / cubeSize), 2f, 8f);
            var yVal = Mathf.Clamp(Mathf.Round(localPos.y / cubeSize), 2f, 8f);
            var zVal = Mathf.Clamp(Mathf.Round(localPos.z / cubeSize), 1f, 8f);

            Vector3 temp = new Vector3(xVal, yVal, zVal);

            return temp;
        }
    }
}
