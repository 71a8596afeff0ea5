using System.Collections.Generic;
using UnityEngine;
using LanroTra.ObjectToFill.ObjectDatas;

namespace LanroTra.ObjectToFill.Place
{
    [System.Serializable]
    public class ObjectGridDataContainer : MonoBehaviour
    {
        public ObjectData ObjectData;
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
    }
}
