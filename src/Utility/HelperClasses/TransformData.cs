using UnityEngine;

namespace LanroTra.Utility.HelperClasses
{
    /// <summary>
    /// A copy of a transform's position, rotation and scale, kept apart from the transform.
    /// </summary>
    [System.Serializable]
    public struct TransformData
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale;

        public TransformData(Transform transform)
        {
            position = transform.position;
            rotation = transform.rotation;
            localScale = transform.localScale;
        }
    }
}
