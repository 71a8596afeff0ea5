using LanroTra.ObjectToFill.Place;
using UnityEngine;

namespace LanroTra.Grid
{
    [System.Serializable]
    public class GridClass
    {
        public Vector3 WorldPosition;
        public bool isFilled;
        public bool isGridTargetted;
        /// <summary>
        /// What the placing wrote into the cell: 4 while it is free, else the id of the object in
        /// it or a marker.
        /// </summary>
        public int Value = 4;
        /// <summary>
        /// A component reference, serialized as a link to the object rather than a copy of its
        /// data.
        /// </summary>
        public ObjectGridDataContainer PlacedObject;
    }
}
