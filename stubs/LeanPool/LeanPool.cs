// Stand-in for Lean Pool (Lean.Pool): spawning is a plain Instantiate, with no pooling.
using UnityEngine;

namespace Lean.Pool
{
    public static class LeanPool
    {
        public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            return Object.Instantiate(prefab, position, rotation, parent);
        }
    }
}
