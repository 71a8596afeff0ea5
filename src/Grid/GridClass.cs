using System;
using LanroTra.ObjectToFill.Place;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace LanroTra.Grid
{
    [System.Serializable]
    public class GridClass
    {
        public Vector3 localGridPosition;
        public bool isFilled;
        public bool isGridTargetted;
        /// <summary>
        /// A component reference, serialized as a link to the object rather than a copy of its
        /// data.
        /// </summary>
        public ObjectGridDataContainer ObjectGrid;
    }
}
