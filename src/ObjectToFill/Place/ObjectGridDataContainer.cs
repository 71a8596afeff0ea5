using System.Collections.Generic;
using UnityEngine;
using LanroTra.ObjectToFill.ObjectDatas;
using LanroTra.Fridge.Boxes;
using LanroTra.Utility.HelperClasses;

namespace LanroTra.ObjectToFill.Place
{
    [System.Serializable]
    public class ObjectGridDataContainer : MonoBehaviour
    {
        public ObjectData ObjectData;
        /// <summary>
        /// The object's footprint: one entry per column, each with its rows of cells in depth.
        /// </summary>
        public ObjectData[] objectDataArray = new ObjectData[0];
        public ObjectNature objectNature;
        public Sprite ObjectSprite;

        public int ObjectColumnCount => objectDataArray.Length;
        public int ObjectRowCount => objectDataArray.Length == 0 ? 0 : objectDataArray[0].objectRows.Length;

        /// <summary>
        /// Where the object was placed: the cell it was put on (x, y and the layer z), the cells it
        /// fills, and the last cell it was taken from.
        /// </summary>
        public Vector3 firstCellIndex;
        public (int x, int y)[] multiPathIndex;
        public (int, int, int) LastCellIndex;
        public (int, int, int) LastCellInputIndex;
        /// <summary>
        /// Unity creates serialized List fields on load, so these are empty rather than null unless
        /// cleared.
        /// </summary>
        public List<int> widthCoordinates;
        public List<int> lengthCoordinates;
        public List<int> heightCoordinates;
        public int ObjectID;

        /// <summary>
        /// The cell the object was put on, its size in cells, and the cells it fills.
        /// </summary>
        public (int xIndex, int yIndex) gridIndex;
        public int sizeX = 1;
        public int sizeY = 1;
        private readonly List<(int xIndex, int yIndex, int zIndex)> placedObjectIndexes = new List<(int xIndex, int yIndex, int zIndex)>();

        public void PushPlacedObjectIndex((int xIndex, int yIndex, int zIndex) index)
        {
            placedObjectIndexes.Add(index);
        }

        public List<(int xIndex, int yIndex, int zIndex)> GetPlacedIndexes()
        {
            return placedObjectIndexes;
        }

        public void ClearPlacedObjectIndexer()
        {
            placedObjectIndexes.Clear();
        }

        /// <summary>
        /// Where the object pool placed this piece, which its box grid also keeps.
        /// </summary>
        public List<TransformData> transformDataList = new List<TransformData>();

        /// <summary>
        /// Loads a pooled piece: its coordinates, its id, its mesh when one is given, and the place
        /// it was spawned at, recorded here and in its box grid.
        /// </summary>
        public void LoadResource(List<int> x, List<int> y, List<int> z, int pitchCons, TransformData transformData, BaseBoxGrid baseBoxGrid, Mesh objectMesh, int id)
        {
            widthCoordinates = x;
            lengthCoordinates = y;
            heightCoordinates = z;
            ObjectID = id;
            if (objectMesh != null && TryGetComponent(out MeshFilter meshFilter))
                meshFilter.mesh = objectMesh;
            transformDataList.Clear();
            transformDataList.Add(transformData);
            baseBoxGrid.AddTransformDataList(transformDataList);
        }
    }
}
