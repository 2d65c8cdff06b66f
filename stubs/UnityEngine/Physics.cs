// Stand-in for the Unity engine (not the engine): colliders keep their shapes; 2D ray/line/point queries are tested for real against the live colliders' world outlines, 3D rays against box colliders. No bodies move.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Collider2D : Behaviour
    {
        public bool isTrigger, usedByEffector;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody { get { return gameObject != null ? gameObject.GetComponent<Rigidbody2D>() : null; } }
        // the outline in local space; closed unless this is an edge chain
        internal virtual Vector2[] LocalOutline() { return new Vector2[0]; }
        internal virtual bool Closed { get { return true; } }
        internal Vector2[] WorldOutline()
        {
            Vector2[] l = LocalOutline(), w = new Vector2[l.Length];
            for (int i = 0; i < l.Length; i++) { Vector3 p = transform.TransformPoint(new Vector3(l[i].x + offset.x, l[i].y + offset.y, 0f)); w[i] = new Vector2(p.x, p.y); }
            return w;
        }
        public Bounds bounds
        {
            get
            {
                Vector2[] w = WorldOutline();
                List<Vector3> pts = new List<Vector3>();
                float z = transform.position.z;
                foreach (Vector2 p in w) pts.Add(new Vector3(p.x, p.y, z));
                if (pts.Count == 0) pts.Add(transform.position);
                return RenderMath.Around(pts);
            }
        }
        public bool OverlapPoint(Vector2 point)
        {
            if (!Closed) return false;
            Vector2[] w = WorldOutline();
            bool inside = false;
            for (int i = 0, j = w.Length - 1; i < w.Length; j = i++)
                if ((w[i].y > point.y) != (w[j].y > point.y) && point.x < (w[j].x - w[i].x) * (point.y - w[i].y) / (w[j].y - w[i].y) + w[i].x) inside = !inside;
            return inside;
        }
        // smallest fraction t in [0, 1] along a -> b where the segment enters this collider; -1 when it misses
        internal float Cast(Vector2 a, Vector2 b, out Vector2 normal)
        {
            normal = new Vector2(0f, 0f);
            if (OverlapPoint(a)) { Vector2 d0 = new Vector2(a.x - b.x, a.y - b.y); float m = (float)Math.Sqrt(d0.x * d0.x + d0.y * d0.y); normal = m > 0f ? new Vector2(d0.x / m, d0.y / m) : d0; return 0f; }
            Vector2[] w = WorldOutline();
            float best = -1f;
            int n = Closed ? w.Length : w.Length - 1;
            for (int i = 0; i < n; i++)
            {
                Vector2 p = w[i], q = w[(i + 1) % w.Length];
                float rx = b.x - a.x, ry = b.y - a.y, sx = q.x - p.x, sy = q.y - p.y;
                float den = rx * sy - ry * sx;
                if (Math.Abs(den) < 1e-12f) continue;
                float t = ((p.x - a.x) * sy - (p.y - a.y) * sx) / den, u = ((p.x - a.x) * ry - (p.y - a.y) * rx) / den;
                if (t < 0f || t > 1f || u < 0f || u > 1f || (best >= 0f && t >= best)) continue;
                best = t;
                float l = (float)Math.Sqrt(sx * sx + sy * sy);
                normal = l > 0f ? new Vector2(sy / l, -sx / l) : new Vector2(0f, 0f);
                if (normal.x * rx + normal.y * ry > 0f) normal = new Vector2(-normal.x, -normal.y);
            }
            return best;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override Vector2[] LocalOutline()
        {
            float x = size.x / 2f, y = size.y / 2f;
            return new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) };
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        Vector2[] pts = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
        public Vector2[] points { get { return (Vector2[])pts.Clone(); } set { pts = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
        public int pointCount { get { return pts.Length; } }
        public int edgeCount { get { return Math.Max(0, pts.Length - 1); } }
        internal override Vector2[] LocalOutline() { return pts; }
        internal override bool Closed { get { return false; } }
    }

    public class PolygonCollider2D : Collider2D
    {
        List<Vector2[]> paths = new List<Vector2[]> { new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) } };
        public Vector2[] points { get { return (Vector2[])paths[0].Clone(); } set { paths = new List<Vector2[]> { value == null ? new Vector2[0] : (Vector2[])value.Clone() }; } }
        public int pathCount { get { return paths.Count; } set { while (paths.Count < value) paths.Add(new Vector2[0]); if (value >= 1 && paths.Count > value) paths.RemoveRange(value, paths.Count - value); } }
        public Vector2[] GetPath(int index) { return (Vector2[])paths[index].Clone(); }
        public void SetPath(int index, Vector2[] p) { if (index >= paths.Count) pathCount = index + 1; paths[index] = (Vector2[])p.Clone(); }
        public int GetTotalPointCount() { int n = 0; foreach (Vector2[] p in paths) n += p.Length; return n; }
        internal override Vector2[] LocalOutline() { return paths[0]; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, mass = 1f, drag, angularDrag = 0.05f, gravityScale = 1f, rotation;
        public bool isKinematic, fixedAngle, simulated = true, freezeRotation;
        public Vector2 position { get { Vector3 p = transform.position; return new Vector2(p.x, p.y); } }
        // Forces change the kept velocity only (as one physics step would); nothing moves.
        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic || mass <= 0f) return;
            float k = mode == ForceMode2D.Impulse ? 1f / mass : EngineHost.FrameTime / mass;
            velocity = new Vector2(velocity.x + force.x * k, velocity.y + force.y * k);
        }
        public void AddTorque(float torque) { if (!isKinematic && mass > 0f) angularVelocity += torque * EngineHost.FrameTime / mass; }
        public void MovePosition(Vector2 p) { transform.position = new Vector3(p.x, p.y, transform.position.z); }
        public bool IsSleeping() { return false; }
        public void WakeUp() { }
        public void Sleep() { }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Vector2 centroid { get { return point; } }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2), AllLayers = -1, IgnoreRaycastLayer = 1 << 2;
        public static bool queriesHitTriggers = true, queriesStartInColliders = true;
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        static List<Collider2D> Candidates(int layerMask)
        {
            List<Collider2D> l = new List<Collider2D>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider2D)))   // enabled ones on active objects
            {
                Collider2D c = (Collider2D)o;
                if (((1 << c.gameObject.layer) & layerMask) != 0 && (queriesHitTriggers || !c.isTrigger)) l.Add(c);
            }
            return l;
        }
        static RaycastHit2D[] Segment(Vector2 a, Vector2 b, float length, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Candidates(layerMask))
            {
                Vector2 n;
                float t = c.Cast(a, b, out n);
                if (t < 0f || (t == 0f && !queriesStartInColliders)) continue;
                hits.Add(new RaycastHit2D { collider = c, normal = n, fraction = t, distance = t * length, point = new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t) });
            }
            hits.Sort((x, y) => x.fraction.CompareTo(y.fraction));
            return hits.ToArray();
        }
        static RaycastHit2D[] Cast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float m = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            if (m < 1e-12f)
            {   // no direction: only what contains the origin
                List<RaycastHit2D> hits = new List<RaycastHit2D>();
                foreach (Collider2D c in Candidates(layerMask)) if (c.OverlapPoint(origin)) hits.Add(new RaycastHit2D { collider = c, point = origin });
                return hits.ToArray();
            }
            if (float.IsInfinity(distance) || distance > 1e6f) distance = 1e6f;
            Vector2 end = new Vector2(origin.x + direction.x / m * distance, origin.y + direction.y / m * distance);
            return Segment(origin, end, distance, layerMask);
        }
        static RaycastHit2D First(RaycastHit2D[] h) { return h.Length > 0 ? h[0] : new RaycastHit2D(); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return First(Cast(origin, direction, distance, layerMask)); }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return Cast(origin, direction, distance, layerMask); }
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers) { return First(LinecastAll(start, end, layerMask)); }
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            float dx = end.x - start.x, dy = end.y - start.y;
            float len = (float)Math.Sqrt(dx * dx + dy * dy);
            return len < 1e-12f ? Cast(start, new Vector2(0f, 0f), 0f, layerMask) : Segment(start, end, len, layerMask);
        }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) { Collider2D[] a = OverlapPointAll(point, layerMask); return a.Length > 0 ? a[0] : null; }
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers) { return Candidates(layerMask).FindAll(c => c.OverlapPoint(point)).ToArray(); }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Bounds bounds { get { return RenderMath.ToWorld(transform, LocalBounds()); } }
        internal virtual Bounds LocalBounds() { return new Bounds(new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f)); }
        // distance along the ray where it enters this collider, or -1 (only boxes are solid here)
        internal virtual float Cast(Ray ray, float maxDistance, out Vector3 normal) { normal = new Vector3(0f, 0f, 0f); return -1f; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
        internal override Bounds LocalBounds() { return new Bounds(center, size); }
        internal override float Cast(Ray ray, float maxDistance, out Vector3 normal)
        {
            normal = new Vector3(0f, 0f, 0f);
            Vector3 c = transform.TransformPoint(center);
            Vector3[] axis = new Vector3[3];
            for (int i = 0; i < 3; i++)
            {
                Vector3 e = new Vector3(i == 0 ? size.x / 2f : 0f, i == 1 ? size.y / 2f : 0f, i == 2 ? size.z / 2f : 0f);
                axis[i] = transform.TransformPoint(center + e) - c;
            }
            float det = Vector3.Dot(axis[0], Vector3.Cross(axis[1], axis[2]));
            if (Math.Abs(det) < 1e-12f) return -1f;
            Vector3 o = ray.origin - c, d = ray.direction.normalized;
            float tmin = 0f, tmax = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                Vector3 dual = Vector3.Cross(axis[(i + 1) % 3], axis[(i + 2) % 3]) / det;   // box coordinate i of a point = dual · (p - c)
                float s0 = Vector3.Dot(dual, o), sd = Vector3.Dot(dual, d);
                if (Math.Abs(sd) < 1e-12f) { if (s0 < -1f || s0 > 1f) return -1f; continue; }
                float t1 = (-1f - s0) / sd, t2 = (1f - s0) / sd;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > tmin) { tmin = t1; normal = dual.normalized * (sd > 0f ? -1f : 1f); }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return -1f;
            }
            return tmin;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex, smoothSphereCollisions;
        internal override Bounds LocalBounds() { return sharedMesh != null ? sharedMesh.bounds : base.LocalBounds(); }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2), AllLayers = -1, IgnoreRaycastLayer = 1 << 2;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 d = ray.direction.normalized;
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (!c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
                Vector3 n;
                float t = c.Cast(ray, maxDistance, out n);
                if (t >= 0f) hits.Add(new RaycastHit { collider = c, distance = t, normal = n, point = ray.origin + d * t });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return RaycastAll(new Ray(origin, direction), maxDistance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] h = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = h.Length > 0 ? h[0] : new RaycastHit();
            return h.Length > 0;
        }
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return RaycastAll(ray, maxDistance, layerMask).Length > 0; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            Vector3 d = end - start;
            return Raycast(new Ray(start, d), out hitInfo, d.magnitude, layerMask);
        }
    }
}
