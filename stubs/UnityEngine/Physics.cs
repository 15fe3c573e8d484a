// Stand-in for the Unity engine (UnityEngine.Physics and colliders): rays hit the axis-aligned boxes of active BoxColliders; a CharacterController moves without collisions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }

        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>
        /// Colliders other than BoxCollider, CharacterController included, are never hit here,
        /// whereas Unity tests each collider's own shape.
        /// </summary>
        internal virtual bool Intersect(Ray ray, out float distance)
        {
            distance = 0f;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public Bounds bounds
        {
            get
            {
                Vector3 scale = Vector3.one;
                for (Transform t = transform; t != null; t = t.parent) scale = Vector3.Scale(scale, t.localScale);
                // Rotation is not applied to the size, so a turned box keeps its unturned
                // axis-aligned extents, unlike Unity's bounds and raycasts.
                Vector3 s = Vector3.Scale(size, scale);
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override bool Intersect(Ray ray, out float distance)
        {
            Bounds b = bounds;
            Vector3 min = b.center - b.extents, max = b.center + b.extents;
            // Because tMin starts at zero, a ray that starts inside the box hits it at distance 0,
            // whereas Unity's raycasts skip colliders they start inside.
            float tMin = 0f, tMax = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
                float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z;
                float hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < lo || o > hi) { distance = 0f; return false; }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            distance = tMin;
            return tMin <= tMax;
        }
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
        }

        static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Object o in Engine.FindObjects(typeof(Collider)))
            {
                Collider c = (Collider)o;
                float d;
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Intersect(ray, out d) && d <= maxDistance)
                    hits.Add(new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c });
            }
            // Hits are sorted nearest first, and Raycast relies on this to take hits[0], whereas
            // Unity's RaycastAll returns hits in no set order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }

    public struct LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        // The project's layer table (TagManager) isn't here: a user layer gets the next free number on first use.
        public static int NameToLayer(string layerName)
        {
            int i = layers.IndexOf(layerName);
            if (i >= 0 || layers.Count >= 32) return i;
            layers.Add(layerName);
            return layers.Count - 1;
        }
    }
}
