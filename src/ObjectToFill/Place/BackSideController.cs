/*
 * Turns a point given in grid units on the back side into a world position. It starts half an x
 * cell from the side's transform, using its rotation, then adds whole-cell offsets along
 * transform.right and transform.up. Finally it pushes half a z cell along transform.forward.
 */
using UnityEngine;
using LanroTra.ObjectToFill.Pool;

namespace LanroTra.ObjectToFill.Place
{
    public class BackSideController : SideController
    {
        /// <summary>
        /// Both hooks are empty because this side keeps no state of its own.
        /// </summary>
        protected override void InternalInitiaize()
        {
        }

        protected override void InternalDeinitilize()
        {
        }

        public override Vector3 ProjectGridPosition(Vector3 point)
        {
            // The half cell is added before rotating and translating, so the local offset turns
            // into world space in one pass.
            var vector3 = new Vector3(point.x + (xGrid * .5f), 0, 0);
            vector3 = transform.rotation * vector3;
            vector3 = transform.position + vector3;

            var totalAdd = new Vector3(0, 0, 0);
            // Points step by whole cells along the side's right axis, the first cell included, so
            // every cell maps to its own column.
            if (point.x >= 0)
            {
                var result = HelperClasses.ValueInHowMuchGrid(point.x, xGrid);
                vector3.x -= point.x + .5f;
                var vector3PosX = transform.right;
                totalAdd += vector3PosX * result * xGrid;
            }
            // The vertical offset starts only at the second row, so points below one yGrid keep
            // the base height.
            if (point.y >= yGrid)
            {
                var result = HelperClasses.ValueInHowMuchGrid(point.y, yGrid);
                vector3.y -= point.y + HelperClasses.GetCenterPosFromList(Colliders);
                var vector3PosY = transform.up;
                totalAdd += vector3PosY * result * yGrid;
            }

            vector3 += transform.forward * zGrid * 0.5f;
            vector3 += totalAdd;

            return vector3;
        }
    }
}
