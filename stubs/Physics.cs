// Plain stand-in for Unity's 2D physics (UnityEngine), written from what this project calls.
// Bodies don't move by themselves: scripts set their velocity, and the host reports contacts.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;

        /// <summary>
        /// Velocity changes at once; Unity applies the force in its next physics step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Engine.objects
                .Where(obj => obj.activeInHierarchy && (layerMask & 1 << obj.layer) != 0)
                .SelectMany(obj => obj.components.OfType<BoxCollider2D>())
                .Where(box => box.enabled && Touches(box, point, radius))
                .ToArray<Collider2D>();
        }

        /// <summary>
        /// Only BoxCollider2D shapes count, centred on the transform with an unscaled, unrotated
        /// size; Unity also applies the collider offset, the object's scale and rotation, and tests
        /// other shapes.
        /// </summary>
        static bool Touches(BoxCollider2D box, Vector2 point, float radius)
        {
            Vector2 center = box.transform.position;
            float dx = Math.Max(Math.Abs(point.x - center.x) - box.size.x / 2f, 0f);
            float dy = Math.Max(Math.Abs(point.y - center.y) - box.size.y / 2f, 0f);
            return dx * dx + dy * dy <= radius * radius;
        }
    }
}
