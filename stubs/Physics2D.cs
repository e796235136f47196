// Stand-in for the Unity engine (UnityEngine): 2D physics. Nothing is simulated: the host declares
// contacts (EngineHost.Touch, Collide) and bodies only keep what is set on them.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        public bool IsTouching(Collider2D other) => other != null && EngineHost.Touching(this, other);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints { get; set; }
        public Vector2 totalForce { get; private set; }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => totalForce += force;
    }

    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7,
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1,
    }
}
