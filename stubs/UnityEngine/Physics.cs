// Stand-in for the Unity engine: bodies, colliders and the one ray query the scripts make. There is
// no simulation: bodies keep the velocity they are given, and contacts are the host's to deliver
// with SendMessage("OnCollisionEnter2D", new Collision2D(other)), ("OnTriggerEnter2D", collider)
// and the like.
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float mass = 1;

        /// <summary>A force acting for one physics step.</summary>
        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        /// <summary>The collider's extent before the transform's scale; set by the scene.</summary>
        public Vector2 size = Vector2.one;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + (Vector3)offset, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) { this.collider = collider; }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The nearest enabled collider on a layer in the mask whose bounds the ray meets within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
            foreach (Collider2D c in Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                float? hit = Enter(origin, direction, c.bounds);
                if (hit.HasValue && hit.Value <= distance && hit.Value < best.distance)
                    best = new RaycastHit2D { collider = c, distance = hit.Value };
            }
            return best.collider ? best : default;
        }

        static float? Enter(Vector2 origin, Vector2 direction, Bounds b)
        {
            float length = direction.magnitude;
            if (length == 0)
                return null;
            Vector2 d = direction * (1 / length);
            float near = 0, far = float.MaxValue;
            float[] o = { origin.x, origin.y }, dir = { d.x, d.y }, min = { b.min.x, b.min.y }, max = { b.max.x, b.max.y };
            for (int i = 0; i < 2; i++)
            {
                if (dir[i] == 0)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                        return null;
                    continue;
                }
                float t1 = (min[i] - o[i]) / dir[i], t2 = (max[i] - o[i]) / dir[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            return near <= far ? near : null;
        }
    }
}
