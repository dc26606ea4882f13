// Stand-in for Unity's physics components. Nothing is simulated: the host or a test delivers contacts
// with GameObject.SendMessage("OnTriggerEnter" / "OnTriggerStay", collider), as the physics engine would.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool detectCollisions { get; set; } = true;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }
}
