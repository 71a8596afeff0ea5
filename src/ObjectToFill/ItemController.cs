/*
 * Component for a placed item; Init puts the given mesh on its serialized MeshFilter, so one
 * prefab can show different objects.
 */
using UnityEngine;

namespace LanroTra.ObjectToFill
{
    public class ItemController : MonoBehaviour
    {
        [SerializeField]
        private Transform colliderParent;

        [SerializeField]
        private MeshFilter meshFilter;

        private const float xGridSize = .33f;
        private const float yGridSize = .5f;
        private const float zGridSize = .33f;

        public void Init(Mesh mesh)
        {
            meshFilter.mesh = mesh;
        }
    }
}
