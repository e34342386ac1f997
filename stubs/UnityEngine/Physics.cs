// Stand-in for the engine's physics: no collision detection (the host delivers the collision
// messages); a Rigidbody moves and spins its object by its velocities each frame.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += Change(force, mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            angularVelocity += Change(torque, mode);
        }

        /// <summary>
        /// Force and Acceleration scale by Time.deltaTime here, whereas Unity applies them over its
        /// fixed physics step.
        /// </summary>
        private Vector3 Change(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Impulse: return v / mass;
                case ForceMode.VelocityChange: return v;
                case ForceMode.Acceleration: return v * Time.deltaTime;
                default: return v * Time.deltaTime / mass;
            }
        }

        /// <summary>
        /// No gravity acts here, unlike Unity, where a Rigidbody falls by default because
        /// useGravity starts on.
        /// </summary>
        internal void Step(float deltaTime)
        {
            if (isKinematic)
            {
                return;
            }
            transform.position += velocity * deltaTime;
            float radians = angularVelocity.magnitude * deltaTime;
            if (radians > 0f)
            {
                transform.rotation = Quaternion.AngleAxis(radians * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
            }
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collider2D : Component
    {
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            transform.position += motion;
        }
    }

    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
    }

    public struct RaycastHit
    {
        public Vector3 normal;
    }

    public static class Physics
    {
        /// <summary>
        /// There are no physics shapes here, so a ray finds nothing.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }
}
