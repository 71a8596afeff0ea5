using System;
using System.Collections.Generic;
using System.Linq;
using LanroTra.Fridge.Events;
using LanroTra.ObjectToFill.ObjectDatas;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.EventSystem;
using LanroTra.UI.UIGrid.Events;
using LanroTra.Utility.HelperClasses;
using UnityEngine;

namespace LanroTra.Fridge.Boxes
{
    /// <summary>
    /// The cells as the placing reads and writes them: a box is seen from the front, so cell (x, y)
    /// of layer z is grids[x, y, z], with x across, y up and the layers z in depth.
    /// The sides are the side colliders under inputColliders; a side is numbered 2 and up in their
    /// order, and 0 stands for none.
    /// </summary>
    public partial class BaseBoxGrid
    {
        private const int FIRST_SIDE = 2;

        private SideController[] sides => inputColliders.GetComponentsInChildren<SideController>(true);

        public int GetXLength() => grids.GetLength(0);

        public int GetYLength() => grids.GetLength(1);

        public int GetXYIndexValue(int z, int x, int y) => grids[x, y, z].Value;

        public bool GetXYIndexValue(int z, int x, int y, int value) => grids[x, y, z].Value == value;

        public void SetXYIndex(int z, int x, int y, int value)
        {
            grids[x, y, z].Value = value;
        }

        /// <summary>
        /// Marks a cell filled or free; the filled count follows, and a change is reported.
        /// </summary>
        public void OccupySet(int x, int y, int z, bool isOccupied)
        {
            var grid = grids[x, y, z];
            if (grid.isFilled == isOccupied)
                return;

            grid.isFilled = isOccupied;
            FilledGridCount += isOccupied ? 1 : -1;
            EventManager.Send(FilledGridCountEvent.Create(this));
        }

        /// <summary>
        /// The sum of the layer numbers filled at cell (x, y): 0 while at most the first layer is
        /// filled.
        /// </summary>
        public int GetOccupiedZSum(int x, int y)
        {
            var sum = 0;
            for (var z = 0; z < grids.GetLength(2); z++)
                if (grids[x, y, z].isFilled)
                    sum += z;

            return sum;
        }

        /// <summary>
        /// The cell's position under this box's transform, where the objects in it are put.
        /// </summary>
        public Vector3 GetPositionFromIndex(int z, int x, int y) => transform.InverseTransformPoint(grids[x, y, z].WorldPosition);

        /// <summary>
        /// The cell of the first layer nearest to the position; the side it was projected from
        /// does not change which cell that is.
        /// </summary>
        public (int x, int y) GetIndex(int side, Vector3 position)
        {
            var index = (0, 0);
            var closestDistance = Mathf.Infinity;

            for (var x = 0; x < GetXLength(); x++)
            for (var y = 0; y < GetYLength(); y++)
            {
                var distance = Vector3.Distance(position, grids[x, y, 0].WorldPosition);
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
        /// The side whose collider centre is nearest to the position.
        /// </summary>
        public SideController GetSideController(Vector3 position) => sides[GetClosestSide(position) - FIRST_SIDE];

        /// <summary>
        /// Which half of the box a column lies in: 1 for the right half, 0 for the left.
        /// </summary>
        public int GetSide(int index) => index * 2 >= GetXLength() ? 1 : 0;

        /// <summary>
        /// A layer as rows of cells holding their values. The box is one compartment, so every
        /// side and half name the whole layer.
        /// </summary>
        public void GetObjectData(int side, int layer, string half, out ObjectData[] objectDataArray)
        {
            var layerData = new ObjectData { objectRows = new ObjectRow[GetYLength()] };
            for (var y = 0; y < GetYLength(); y++)
            {
                layerData.objectRows[y] = new ObjectRow { grids = new ObjectCell[GetXLength()] };
                for (var x = 0; x < GetXLength(); x++)
                    layerData.objectRows[y].grids[x] = new ObjectCell { gridType = GetXYIndexValue(layer, x, y) };
            }

            objectDataArray = new[] { layerData };
        }

        /// <summary>
        /// Calls back for each object placed in the box, and returns the one on top of the side's
        /// cell: the highest layer, the latest placed of those; null when the cell is empty.
        /// </summary>
        public Component GetContainer(int side, Action<Component> onEach)
        {
            var cell = GetIndex(side, sides[side].GetComponent<BoxCollider>().WorldBounds.center);
            ObjectGridDataContainer top = null;
            foreach (var container in GetComponentsInChildren<ObjectGridDataContainer>())
            {
                onEach(container);
                if (container.multiPathIndex != null && container.multiPathIndex.Contains(cell)
                    && (top == null || container.firstCellIndex.z >= top.firstCellIndex.z))
                    top = container;
            }

            return top;
        }

        /// <summary>
        /// Lights up, or down, the cells of a footprint that lie inside the box.
        /// </summary>
        public void SetTargetted((int x, int y) index, int xSize, int ySize, bool isTargetted)
        {
            for (var x = Mathf.Max(index.x, 0); x < Mathf.Min(index.x + xSize, GetXLength()); x++)
            for (var y = Mathf.Max(index.y, 0); y < Mathf.Min(index.y + ySize, GetYLength()); y++)
            for (var z = 0; z < grids.GetLength(2); z++)
                grids[x, y, z].isGridTargetted = isTargetted;
        }

        /// <summary>
        /// The objects the last level left in the box go.
        /// </summary>
        private void ClearPlacedObjects()
        {
            foreach (var placed in GetComponentsInChildren<ObjectGridDataContainer>())
                Destroy(placed.gameObject);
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
        /// Where the object pool has placed its pieces in this box.
        /// </summary>
        private readonly List<TransformData> pooledTransformDatas = new List<TransformData>();

        public void AddTransformDataList(List<TransformData> transformDatas) => pooledTransformDatas.AddRange(transformDatas);

        public void RemoveTransformDataList(List<TransformData> transformDatas) => pooledTransformDatas.RemoveAll(transformDatas.Contains);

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
