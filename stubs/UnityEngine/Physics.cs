// Stand-in for Unity's physics: colliders hold their switches, a box collider its box, and a ray is tested against
// the boxes of the enabled colliders; no physics runs.
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled, active collider whose box the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.MaxValue)
        {
            hit = default;
            float nearest = maxDistance;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled))
                if (box.WorldBounds.IntersectRay(ray, out float distance) && distance <= nearest)
                {
                    nearest = distance;
                    hit = new RaycastHit { collider = box, point = ray.GetPoint(distance), distance = distance };
                }
            return hit.collider != null;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>The box in world space, scaled by the transform; rotation is left out.</summary>
        public Bounds WorldBounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size));
    }

    public class Rigidbody : Component { }

    /// <summary>An animator with no clips: playing and stepping change nothing.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
        }

        public void Update(float deltaTime)
        {
        }
    }
}
