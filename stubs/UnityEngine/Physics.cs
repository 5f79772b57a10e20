// Stand-in for UnityEngine physics queries: box colliders with ray and point tests on their transformed shapes, the 2D collider base and queries, LayerMask, and the OnMouse* messages Unity sends to colliders under the mouse.
using System.Collections.Generic;
using System.Linq;
using EngineHost;

namespace UnityEngine
{
    /// <summary>
    /// Empty in this stub, unlike Unity's LayerMask, which holds a value, converts to and from int
    /// and offers GetMask and NameToLayer; the queries below take plain int masks.
    /// </summary>
    public struct LayerMask { }

    /// <summary>
    /// This stub has only collider, point, normal and distance, while Unity's RaycastHit also has
    /// transform, rigidbody and texture-coordinate data.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    /// <summary>Ray against an axis-aligned box (slab test); entry distance and face normal, or false.</summary>
    internal static class BoxRay
    {
        /// <summary>A ray starting inside counts as a hit at distance 0 only when startInside is allowed (2D queries), as in Unity.</summary>
        internal static bool Hit(Vector3 o, Vector3 d, Vector3 min, Vector3 max, int dims, bool startInside, out float t, out Vector3 normal)
        {
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity; normal = Vector3.zero; t = 0;
            for (int a = 0; a < dims; a++)
            {
                if (Mathf.Abs(d[a]) < 1e-9f) { if (o[a] < min[a] || o[a] > max[a]) return false; continue; }
                float t1 = (min[a] - o[a]) / d[a], t2 = (max[a] - o[a]) / d[a];
                var n = Vector3.zero; n[a] = -Mathf.Sign(d[a]);
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tMin) { tMin = t1; normal = n; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            if (tMax < 0) return false;
            if (tMin < 0) { if (!startInside) return false; t = 0; normal = -d.normalized; } else t = tMin;
            return true;
        }
    }

    public abstract class Collider : Behaviour, IEngineComponent
    {
        public bool isTrigger { get; set; }
        public abstract Bounds bounds { get; }
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (!isActiveAndEnabled || !LocalRaycast(ray, out float t, out var n) || t > maxDistance) return false;
            hitInfo = new RaycastHit { collider = this, point = ray.GetPoint(t), normal = n, distance = t };
            return true;
        }
        internal abstract bool LocalRaycast(Ray ray, out float distance, out Vector3 normal);
        void IEngineComponent.OnEngineEnable() => MouseEvents.Ensure();
        void IEngineComponent.OnEngineDisable() { }
        void IEngineComponent.OnEngineDestroy() { }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        Vector3[] WorldCorners()
        {
            var h = size * 0.5f; var list = new Vector3[8]; int i = 0;
            for (int x = -1; x <= 1; x += 2) for (int y = -1; y <= 1; y += 2) for (int z = -1; z <= 1; z += 2)
                list[i++] = transform.TransformPoint(center + Vector3.Scale(h, new Vector3(x, y, z)));
            return list;
        }
        public override Bounds bounds
        {
            get { var c = WorldCorners(); var min = c.Aggregate(Vector3.Min); var max = c.Aggregate(Vector3.Max); return new Bounds((min + max) * 0.5f, max - min); }
        }
        internal override bool LocalRaycast(Ray ray, out float distance, out Vector3 normal)
        {
            var o = transform.InverseTransformPoint(ray.origin);
            var d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            var h = size * 0.5f;
            distance = 0;
            if (!BoxRay.Hit(o, d, center - h, center + h, 3, false, out float t, out var n)) { normal = Vector3.zero; return false; }
            distance = t;
            normal = transform.TransformDirection(n).normalized;
            return true;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public static bool queriesHitTriggers { get; set; } = true;
        static IEnumerable<Collider> Colliders(int mask) =>
            Engine.FindObjects<Collider>(false).Where(c => c.isActiveAndEnabled && ((1 << c.gameObject.layer) & mask) != 0 && (queriesHitTriggers || !c.isTrigger));
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders(layerMask)) if (c.Raycast(ray, out var h, maxDistance)) hits.Add(h);
            // This stub sorts the hits nearest first, while Unity's RaycastAll gives them in no
            // guaranteed order.
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var all = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = all.Length > 0 ? all[0] : default;
            return all.Length > 0;
        }
    }

    public abstract class Collider2D : Behaviour, IEngineComponent
    {
        public bool isTrigger { get; set; }
        public abstract Bounds bounds { get; }
        /// <summary>True if the world point (x, y) lies inside the collider's shape.</summary>
        public abstract bool OverlapPoint(Vector2 point);
        internal abstract bool LocalRaycast(Vector2 origin, Vector2 direction, out float distance, out Vector2 normal);
        void IEngineComponent.OnEngineEnable() => MouseEvents.Ensure();
        void IEngineComponent.OnEngineDisable() { }
        void IEngineComponent.OnEngineDestroy() { }
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public static bool queriesHitTriggers { get; set; } = true;
        static IEnumerable<Collider2D> Colliders(int mask) =>
            Engine.FindObjects<Collider2D>(false).Where(c => c.isActiveAndEnabled && ((1 << c.gameObject.layer) & mask) != 0 && (queriesHitTriggers || !c.isTrigger));
        /// <summary>All colliders the ray (origin, direction, up to distance) crosses, nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Colliders(layerMask))
            {
                if (!c.LocalRaycast(origin, dir, out float t, out var n) || t > distance) continue;
                hits.Add(new RaycastHit2D { collider = c, point = origin + dir * t, normal = n, distance = t, fraction = float.IsInfinity(distance) ? 0 : t / distance });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var all = RaycastAll(origin, direction, distance, layerMask);
            return all.Length > 0 ? all[0] : default;
        }
        /// <summary>The nearest 2D collider a 3D ray passes through (each collider lies in the z plane of its transform).</summary>
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D best = default; float bestT = float.MaxValue;
            if (Mathf.Abs(ray.direction.z) < 1e-9f) return best;
            foreach (var c in Colliders(layerMask))
            {
                float t = (c.transform.position.z - ray.origin.z) / ray.direction.z;
                if (t < 0 || t > distance || t >= bestT) continue;
                var p = ray.GetPoint(t);
                if (!c.OverlapPoint(p)) continue;
                bestT = t; best = new RaycastHit2D { collider = c, point = p, normal = -ray.direction, distance = t };
            }
            return best;
        }
    }

    /// <summary>OnMouseEnter/Over/Exit/Down/Drag/Up/UpAsButton sent (as messages) to the collider under the mouse, seen through the cameras, before Update.</summary>
    internal static class MouseEvents
    {
        static bool hooked;
        static GameObject over, pressed;
        internal static void Ensure()
        {
            if (hooked) return;
            hooked = true;
            Engine.AddBeforeUpdate(Poll);
            Engine.AddReset(() => { over = pressed = null; });
        }
        static GameObject HitUnderMouse()
        {
            Vector2 mouse = Input.mousePosition;
            foreach (var cam in Camera.Enabled.OrderByDescending(c => c.depth))
            {
                if (mouse.x < 0 || mouse.y < 0 || mouse.x > Screen.width || mouse.y > Screen.height) return null;
                var ray = cam.ScreenPointToRay(mouse);
                int mask = cam.eventMask & cam.cullingMask & Physics.DefaultRaycastLayers;
                float far = cam.farClipPlane - cam.nearClipPlane;
                bool h3 = Physics.Raycast(ray, out var hit3, far, mask);
                var hit2 = Physics2D.GetRayIntersection(ray, far, mask);
                if (h3 && (!hit2 || hit3.distance <= hit2.distance)) return hit3.collider.gameObject;
                if (hit2) return hit2.collider.gameObject;
            }
            return null;
        }
        static void Send(GameObject go, string message) { if (Object.Alive(go)) go.SendMessage(message, null, SendMessageOptions.DontRequireReceiver); }
        static void Poll()
        {
            var hit = HitUnderMouse();
            if (hit != over)
            {
                Send(over, "OnMouseExit");
                over = hit;
                Send(hit, "OnMouseEnter");
            }
            Send(hit, "OnMouseOver");
            if (Input.GetMouseButtonDown(0)) { pressed = hit; Send(hit, "OnMouseDown"); }
            else if (Input.GetMouseButton(0)) Send(pressed, "OnMouseDrag");
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                Send(pressed, "OnMouseUp");
                if (hit == pressed) Send(pressed, "OnMouseUpAsButton");
                pressed = null;
            }
        }
    }
}
