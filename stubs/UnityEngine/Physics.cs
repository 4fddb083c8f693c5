// Stand-in for Unity's physics: axis-aligned box colliders, ray casts against a layer mask and rigid bodies
// that move by their velocity.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse,
    }

    public struct Bounds
    {
        public Vector3 min;
        public Vector3 max;

        public bool Intersects(Bounds b)
        {
            return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }

        public Collider collider { get; internal set; }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;

        public Collider()
        {
            SceneManager.Colliders.Add(this);
        }

        public virtual Bounds bounds { get { return default; } }
    }

    /// <summary>
    /// A box along the world axes, scaled with its object; rotation is left out.
    /// </summary>
    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 c = transform.TransformPoint(center);
                Vector3 s = Vector3.Scale(transform.lossyScale, size) / 2f;
                s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
                return new Bounds { min = c - s, max = c + s };
            }
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest box on the masked layers that the ray enters within the distance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (Collider c in SceneManager.Colliders.Where(c => c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Bounds b = c.bounds;
                float near = 0f;
                float far = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                    float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                    float lo = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
                    float hi = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
                    if (Math.Abs(d) < 1e-8f)
                    {
                        if (o < lo || o > hi)
                        {
                            far = -1f;
                        }
                        continue;
                    }
                    float t1 = (lo - o) / d;
                    float t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near <= best)
                {
                    best = near;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, collider = c };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public sealed class Rigidbody : Behaviour, ISimulated
    {
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;
        }

        void ISimulated.Simulate(float deltaTime)
        {
            transform.position += velocity * deltaTime;
        }
    }
}
