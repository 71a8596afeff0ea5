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
    }
}
