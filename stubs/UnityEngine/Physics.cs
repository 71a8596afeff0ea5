// Stand-in for Unity's physics components: colliders hold their switches and a box collider its box; no physics runs.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component { }

    public class Animator : Behaviour { }
}
