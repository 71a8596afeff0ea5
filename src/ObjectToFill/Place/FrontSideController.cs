/*
 * Converts a point in grid units on the front side into a world position, using the same steps as
 * the back side. There is a half-x-cell start along the rotation, whole-cell steps along
 * transform.right and transform.up, and half a z cell along transform.forward. Neither lifecycle
 * hook does any work, since the side keeps no state of its own.
 */
using UnityEngine;
using LanroTra.ObjectToFill.Pool;

namespace LanroTra.ObjectToFill.Place
{
    public class FrontSideController : SideController
    {
        #region side controller methods

        protected override void InternalInitiaize()
        {
        }

        protected override void InternalDeinitilize()
        {
        }

        public override Vector3 ProjectGridPosition(Vector3 point)
        {
            var vector3 = new Vector3(point.x + (xGrid * .5f), 0, 0);
            vector3 = transform.rotation * vector3;
            vector3 = transform.position + vector3;

            var totalAdd = new Vector3(0, 0, 0);
            // Points step by whole cells, the first x cell included, so every cell maps to its own
            // column.
            if (point.x >= 0)
            {
                var result = HelperClasses.ValueInHowMuchGrid(point.x, xGrid);
                vector3.x -= point.x + .5f;
                var vector3PosX = transform.right;
                totalAdd += vector3PosX * result * xGrid;
            }
            // Rows are counted only from yGrid upward, so a point in the first row gets no
            // vertical step.
            if (point.y >= yGrid)
            {
                var result = HelperClasses.ValueInHowMuchGrid(point.y, yGrid);
                vector3.y -= point.y + HelperClasses.GetCenterPosFromList(Colliders);
                var vector3PosY = transform.up;
                totalAdd += vector3PosY * result * yGrid;
            }

            // Half a z cell along forward moves the result in from the side's plane before the
            // cell offsets are added.
            vector3 += transform.forward * zGrid * 0.5f;
            vector3 += totalAdd;

            return vector3;
        }

        #endregion side controller methods
    }
}
