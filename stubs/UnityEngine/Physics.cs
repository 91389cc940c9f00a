// Stand-in for UnityEngine (Unity's engine API): physics as plain holders; no simulation, Physics.Raycast hits box colliders' bounds.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeRotation = 112
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>
        /// Unlike Unity, which returns -1 for a name not in its layer list, this stub appends any
        /// unknown name and returns its new index, so a first unknown name gets 8 and a repeat of
        /// it gets 8 again.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName))
            {
                names.Add(layerName);
            }
            return names.IndexOf(layerName);
        }
    }

    public class Rigidbody : Component
    {
        [field: SerializeField] public float mass { get; set; } = 1f;
        [field: SerializeField] public bool isKinematic { get; set; }
        [field: SerializeField] public RigidbodyConstraints constraints { get; set; }
        public Vector3 velocity { get; set; }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f)
        {
            Vector3 d = transform.position - explosionPosition;
            if (!isKinematic && d.magnitude < explosionRadius)
            {
                Vector3 direction = (d.normalized + Vector3.up * upwardsModifier).normalized;
                velocity += direction * (explosionForce * (1f - d.magnitude / explosionRadius) * Time.fixedDeltaTime / mass);
            }
        }
    }

    public class Rigidbody2D : Component
    {
        [field: SerializeField] public float mass { get; set; } = 1f;
        public Vector2 velocity { get; set; }

        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }

        /// <summary>
        /// Velocity changes at the call, while Unity applies the force at the next physics step.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    public class Collider : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
        [field: SerializeField] public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        [field: SerializeField] public Vector3 center { get; set; }
        [field: SerializeField] public Vector3 size { get; set; } = Vector3.one;

        public Bounds bounds
        {
            get
            {
                Vector3 e = size * 0.5f;
                Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                }
                return b;
            }
        }
    }

    public abstract class Collider2D : Behaviour
    {
        [field: SerializeField] public bool isTrigger { get; set; }
        [field: SerializeField] public Vector2 offset { get; set; }

        public Bounds bounds
        {
            get
            {
                Bounds b = new Bounds(transform.TransformPoint(offset), Vector3.zero);
                foreach (Vector2 p in Outline())
                {
                    b.Encapsulate(transform.TransformPoint(offset + p));
                }
                return b;
            }
        }

        internal abstract Vector2[] Outline();

        /// <summary>
        /// Reports only pairs recorded by Physics2D.Contact from enter and exit messages, not an
        /// overlap test of the shapes as in Unity.
        /// </summary>
        public bool IsTouching(Collider2D collider) => Physics2D.touching.Contains((this, collider)) || Physics2D.touching.Contains((collider, this));
    }

    public class CircleCollider2D : Collider2D
    {
        [field: SerializeField] public float radius { get; set; } = 0.5f;

        internal override Vector2[] Outline() => new[] { new Vector2(-radius, -radius), new Vector2(radius, radius) };
    }

    public class BoxCollider2D : Collider2D
    {
        [field: SerializeField] public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2[] Outline() => new[] { size * -0.5f, size * 0.5f, new Vector2(size.x, -size.y) * 0.5f, new Vector2(-size.x, size.y) * 0.5f };
    }

    public class EdgeCollider2D : Collider2D
    {
        [field: SerializeField] public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        internal override Vector2[] Outline() => points;
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
    }

    public struct ContactPoint2D
    {
        public Vector2 normal { get; set; }
    }

    public class Collision
    {
        public Collider collider { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        public GameObject gameObject => collider.gameObject;
    }

    public class Collision2D
    {
        public Collider2D collider { get; set; }
        public ContactPoint2D[] contacts { get; set; } = new ContactPoint2D[0];
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct Ray
    {
        public Vector3 origin { get; }
        public Vector3 direction { get; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; }
        public Vector2 normal { get; }
        public float distance { get; }
        public Collider2D collider { get; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool hit = false;
            foreach (BoxCollider c in Object.FindObjectsOfType<BoxCollider>())
            {
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.IntersectRay(ray, out float d) && d <= maxDistance)
                {
                    maxDistance = d;
                    hitInfo.point = ray.origin + ray.direction * d;
                    hit = true;
                }
            }
            return hit;
        }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Always returns an empty hit with a null collider, unlike Unity, which casts against 2D
        /// colliders.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default;

        internal static void Contact(GameObject receiver, string message, object arg)
        {
            Collider2D other = arg as Collider2D ?? (arg as Collision2D)?.collider;
            Collider2D own = receiver.GetComponent<Collider2D>();
            if (other == null || own == null)
            {
                return;
            }
            if (message == "OnTriggerEnter2D" || message == "OnCollisionEnter2D")
            {
                touching.Add((own, other));
            }
            else if (message == "OnTriggerExit2D" || message == "OnCollisionExit2D")
            {
                touching.Remove((own, other));
            }
        }
    }
}
