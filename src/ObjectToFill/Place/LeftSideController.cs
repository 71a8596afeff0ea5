/*
 * Converts a point in grid units on the left side into a world position. Here point.z is the
 * coordinate along the side, starting half a z cell from the transform. Whole-cell steps run along
 * negative transform.right and transform.up, and no forward push is applied.
 */
using UnityEngine;
using LanroTra.ObjectToFill.Pool;

namespace LanroTra.ObjectToFill.Place
{
    public class LeftSideController : SideController
    {

        protected override void InternalInitiaize()
        {
        }

        protected override void InternalDeinitilize()
        {
        }

        public override Vector3 ProjectGridPosition(Vector3 point)
        {
            var vector3 = new Vector3(point.z + (zGrid * 0.5f), 0, 0);
            vector3 = transform.rotation * vector3;
            vector3 = transform.position + vector3;

            var totalAdd = new Vector3(0, 0, 0);

            // Unlike the x step on the front and back sides, this starts only at the second cell,
            // so points below one zGrid get no sideways offset.
            if (point.z >= zGrid)
            {
                var result = HelperClasses.ValueInHowMuchGrid(point.z, zGrid);
                vector3.x += point.z + 0.5f;
                // The right axis is negated, so a larger z moves toward the side's left.
                var vector3PosZ = transform.right * -1;
                totalAdd += vector3PosZ * result * zGrid;
            }
            if (point.y >= yGrid)
            {
                var result = HelperClasses.ValueInHowMuchGrid(point.y, yGrid);
                vector3.y -= point.y + HelperClasses.GetCenterPosFromList(Colliders);
                var vector3PosY = transform.up;
                totalAdd += vector3PosY * result * yGrid;
            }
            // Only the cell offsets are added here, with no half cell along transform.forward.
            vector3 += totalAdd;
            return vector3;
        }
    }
}
