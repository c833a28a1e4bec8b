// Stand-in for Unity's physics: Rigidbody integrated each fixed step (gravity (0, -9.81, 0), drag,
// forces and torques in the body's own axes), Collider and Collision. There is no collision detection:
// the host delivers OnTriggerEnter and OnCollisionEnter with SendMessage.
namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, VelocityChange }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        Vector3 acceleration, velocityChange, angularAcceleration, angularVelocityChange;

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            Add(transform.rotation * force, mode, ref acceleration, ref velocityChange);
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            // Force-mode torque is divided by mass in Add, while Unity divides torque by the
            // body's inertia tensor.
            Add(transform.rotation * torque, mode, ref angularAcceleration, ref angularVelocityChange);
        }

        void Add(Vector3 v, ForceMode mode, ref Vector3 perSecond, ref Vector3 atOnce)
        {
            if (mode == ForceMode.Force) perSecond += v / mass;
            else if (mode == ForceMode.Acceleration) perSecond += v;
            else atOnce += v;
        }

        internal void Step(float dt)
        {
            if (!isKinematic && gameObject.activeInHierarchy)
            {
                velocity += (acceleration + (useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero)) * dt + velocityChange;
                velocity *= Mathf.Clamp01(1 - drag * dt);
                transform.position += velocity * dt;
                angularVelocity += angularAcceleration * dt + angularVelocityChange;
                angularVelocity *= Mathf.Clamp01(1 - angularDrag * dt);
                float speed = angularVelocity.magnitude;
                if (speed > 0) transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
            }
            acceleration = velocityChange = angularAcceleration = angularVelocityChange = Vector3.zero;
        }
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }
}
