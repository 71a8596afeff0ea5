/*
 * Serializable record of a box to place: its prefab, a TransformData taken from a Transform, and
 * an IsRV flag.
 */
using LanroTra.Utility.HelperClasses;
using UnityEngine;

namespace LanroTra.Level
{
    [System.Serializable]
    public struct BoxData
    {
        public GameObject Prefab;
        public TransformData TransformData;
        public bool IsRV;

        public BoxData(GameObject prefab, Transform transform, bool isRv)
        {
            this.Prefab = prefab;
            // Keeps a TransformData built from the Transform, not a reference to the Transform
            // itself.
            this.TransformData = new TransformData(transform);
            this.IsRV = isRv;
        }
    }
}
