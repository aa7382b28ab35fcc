// Stand-in for the Unity engine (Rigidbody, colliders, Collision2D, Physics2D): a plain stand-in that lets the
// project's code run; no rendering, physics or sound. Bodies and colliders hold their values; collision messages reach
// a component only when a caller sends them (GameObject.SendMessage("OnCollisionEnter2D", new Collision2D(collider))).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public Vector3 velocity { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        public Vector3 center { get; set; }
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; private set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
    }
}
