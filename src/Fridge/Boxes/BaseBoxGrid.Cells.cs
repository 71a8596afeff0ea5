using System.Linq;
using LanroTra.Fridge.Events;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.EventSystem;
using LanroTra.UI.UIGrid.Events;
using UnityEngine;

namespace LanroTra.Fridge.Boxes
{
    /// <summary>
    /// The cells as the placing reads and writes them: cell (x, y) of layer z is grids[x, z, y].
    /// The sides are the side colliders under inputColliders; a side is numbered 2 and up in their
    /// order, and 0 stands for none.
    /// </summary>
    public partial class BaseBoxGrid
    {
        private const int FIRST_SIDE = 2;

        private SideController[] sides => inputColliders.GetComponentsInChildren<SideController>(true);

        public int GetXLength() => grids.GetLength(0);

        public int GetYLength() => grids.GetLength(2);

        public int GetXYIndexValue(int z, int x, int y) => grids[x, z, y].Value;

        public bool GetXYIndexValue(int z, int x, int y, int value) => grids[x, z, y].Value == value;

        public void SetXYIndex(int z, int x, int y, int value)
        {
            grids[x, z, y].Value = value;
        }

        /// <summary>
        /// Marks a cell filled or free; the filled count follows, and a change is reported.
        /// </summary>
        public void OccupySet(int x, int y, int z, bool isOccupied)
        {
            var grid = grids[x, z, y];
            if (grid.isFilled == isOccupied)
                return;

            grid.isFilled = isOccupied;
            FilledGridCount += isOccupied ? 1 : -1;
            EventManager.Send(FilledGridCountEvent.Create(this));
        }

        /// <summary>
        /// How many layers of the cell (x, y) are filled.
        /// </summary>
        public int GetOccupiedZSum(int x, int y)
        {
            var sum = 0;
            for (var z = 0; z < grids.GetLength(1); z++)
                if (grids[x, z, y].isFilled)
                    sum++;

            return sum;
        }

        /// <summary>
        /// The cell's position under this box's transform, where the objects in it are put.
        /// </summary>
        public Vector3 GetPositionFromIndex(int z, int x, int y) => transform.InverseTransformPoint(grids[x, z, y].WorldPosition);

        /// <summary>
        /// The cell of the bottom layer nearest to the position; the side it was projected from
        /// does not change which cell that is.
        /// </summary>
        public (int x, int y) GetIndex(int side, Vector3 position)
        {
            var index = (0, 0);
            var closestDistance = Mathf.Infinity;

            for (var x = 0; x < GetXLength(); x++)
            for (var y = 0; y < GetYLength(); y++)
            {
                var distance = Vector3.Distance(position, grids[x, 0, y].WorldPosition);
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    index = (x, y);
                }
            }

            return index;
        }

        /// <summary>
        /// The side whose collider holds the position, or 0 when none does.
        /// </summary>
        public int GetSide(Vector3 position)
        {
            var boxSides = sides;
            for (var i = 0; i < boxSides.Length; i++)
                if (boxSides[i].GetComponent<BoxCollider>().WorldBounds.Contains(position))
                    return FIRST_SIDE + i;

            return 0;
        }

        /// <summary>
        /// The side whose collider centre is nearest to the position.
        /// </summary>
        public int GetClosestSide(Vector3 position)
        {
            var boxSides = sides;
            var closest = boxSides
                .Select((side, i) => (i, distance: Vector3.Distance(position, side.GetComponent<BoxCollider>().WorldBounds.center)))
                .OrderBy(side => side.distance)
                .First();

            return FIRST_SIDE + closest.i;
        }

        /// <summary>
        /// The sides take this box as their grid once its cells are built.
        /// </summary>
        private void SetSides()
        {
            foreach (var side in sides)
                side.SetGrid(this);
        }

        /// <summary>
        /// While taking out is on, the placed objects shake to show that they can be taken.
        /// </summary>
        private void OnDespawnToggle(ToggleSpawnEvent toggleSpawnEvent)
        {
            isShaking = toggleSpawnEvent.IsDespawnAvalible;
            if (isShaking)
                ShakeObjects();
            else
                StopObjects();
        }
    }
}
