// Stand-in for the iTween tweening library (Bob Berkebile's iTween, as the game's quavoza.iTween), not the library itself:
// only the members the game calls. Each tween is an iTween component on its target that runs over the engine loop's Update
// frames (Time.deltaTime) with its ease, honours delay and looptype, and calls onstart/onupdate/oncomplete on its
// target by SendMessage. Paths are Catmull-Rom splines through the control points, as in iTween.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace quavoza
{
    public class iTween : MonoBehaviour
    {
        public enum EaseType { easeOutQuad, easeInCubic, easeInOutCubic, easeInOutQuart, easeInExpo, easeOutExpo, linear, easeInBack, easeInOutElastic }
        public enum LoopType { none, pingPong }

        enum Kind { MoveTo, MoveBy, RotateTo, RotateBy, ScaleTo, ScaleBy, Value, Fade }

        static readonly List<iTween> running = new List<iTween>();
        static GameObject cameraFade;

        Hashtable args;
        Kind kind;
        float time, delay, delayLeft, elapsed, lastEase;
        bool begun, captured, reverse, stopped;
        EaseType ease = EaseType.easeOutExpo;
        LoopType loop = LoopType.none;
        Vector3 from, to;
        int valueDims; // ValueTo: 1 float, 2 Vector2, 3 Vector3
        SpriteRenderer[] sprites;
        float[] alphaFrom;

        /// <summary>Pairs of key and value; keys are matched without regard to case.</summary>
        public static Hashtable Hash(params object[] args)
        {
            Hashtable h = new Hashtable(args.Length / 2);
            for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLower()] = args[i + 1];
            return h;
        }

        public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }
        public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
        public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateTo); }
        public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateBy); }
        public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleTo); }
        public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleBy); }
        public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
        public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade); }

        /// <summary>Stops every running tween.</summary>
        public static void Stop()
        {
            foreach (iTween t in running.ToArray()) t.Dispose();
        }

        /// <summary>Stops the tweens running on target.</summary>
        public static void Stop(GameObject target)
        {
            foreach (iTween t in running.ToArray()) if (t.gameObject == target) t.Dispose();
        }

        /// <summary>Adds (once) a full-screen overlay drawn with texture in OnGUI; it starts clear.</summary>
        public static GameObject CameraFadeAdd(Texture2D texture, int depth)
        {
            if (cameraFade == null)
            {
                cameraFade = new GameObject("iTween Camera Fade");
                cameraFade.AddComponent<CameraFadeOverlay>();
            }
            CameraFadeOverlay o = cameraFade.GetComponent<CameraFadeOverlay>();
            o.texture = texture;
            o.depth = depth;
            return cameraFade;
        }

        /// <summary>Fades the overlay to amount (0 clear, 1 covered) over time seconds.</summary>
        public static void CameraFadeTo(float amount, float time)
        {
            if (cameraFade != null) FadeTo(cameraFade, Hash("alpha", amount, "time", time));
        }

        class CameraFadeOverlay : MonoBehaviour
        {
            public Texture2D texture;
            public int depth;
            public float alpha;
            void OnGUI()
            {
                if (texture == null || alpha <= 0) return;
                Color saved = GUI.color;
                GUI.depth = depth;
                GUI.color = new Color(1f, 1f, 1f, alpha);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
                GUI.color = saved;
            }
        }

        static void Launch(GameObject target, Hashtable args, Kind kind)
        {
            iTween t = target.AddComponent<iTween>();
            t.args = args;
            t.kind = kind;
            t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
            t.delay = t.delayLeft = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
            object e = args["easetype"], l = args["looptype"];
            if (e is EaseType) t.ease = (EaseType)e;
            else if (e != null) Enum.TryParse(e.ToString(), true, out t.ease);
            if (l is LoopType) t.loop = (LoopType)l;
            else if (l != null) Enum.TryParse(l.ToString(), true, out t.loop);
            running.Add(t);
        }

        void Update()
        {
            if (stopped) return;
            if (delayLeft > 0)
            {
                delayLeft -= Time.deltaTime;
                if (delayLeft > 0) return;
            }
            if (!begun)
            {
                begun = true;
                if (!captured) Capture();
                CallBack("onstart", null);
                if (stopped) return;
            }
            elapsed += Time.deltaTime;
            float p = time <= 0 ? 1f : Math.Min(1f, elapsed / time);
            Apply(reverse ? 1f - p : p);
            if (p < 1f) return;
            if (loop == LoopType.pingPong)
            {
                reverse = !reverse;
                elapsed = 0;
                delayLeft = delay;
                begun = false;
                CallBack("oncomplete", null);
            }
            else
            {
                CallBack("oncomplete", null);
                Dispose();
            }
        }

        void OnDestroy()
        {
            stopped = true;
            running.Remove(this);
        }

        void Dispose()
        {
            if (stopped) return;
            stopped = true;
            running.Remove(this);
            Destroy(this);
        }

        /// <summary>Sends the named callback to its target (default: this object); "onupdate" of ValueTo sends the value.</summary>
        void CallBack(string name, object value)
        {
            object method = args[name];
            if (method == null) return;
            GameObject target = args[name + "target"] as GameObject ?? gameObject;
            object param = value ?? args[name + "params"];
            target.SendMessage(method.ToString(), param, SendMessageOptions.DontRequireReceiver);
        }

        float Arg(string key, float fallback) { return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback; }

        Vector3 AxisArgs(Vector3 fallback)
        {
            return new Vector3(Arg("x", fallback.x), Arg("y", fallback.y), Arg("z", fallback.z));
        }

        static Vector3 ToVector3(object o, out int dims)
        {
            dims = 3;
            if (o is Vector3) return (Vector3)o;
            if (o is Vector2) { dims = 2; Vector2 v = (Vector2)o; return new Vector3(v.x, v.y, 0); }
            if (o is Transform) return ((Transform)o).position;
            dims = 1;
            return new Vector3(Convert.ToSingle(o), 0, 0);
        }

        /// <summary>Reads the start and end values when the tween first starts (after its delay).</summary>
        void Capture()
        {
            captured = true;
            Transform tr = transform;
            switch (kind)
            {
                case Kind.MoveTo:
                    from = tr.position;
                    to = args.Contains("position") ? ToVector3(args["position"], out valueDims) : AxisArgs(from);
                    break;
                case Kind.MoveBy:
                case Kind.RotateBy:
                    to = args.Contains("amount") ? (Vector3)args["amount"] : AxisArgs(Vector3.zero);
                    if (kind == Kind.RotateBy) to = to * 360f;
                    break;
                case Kind.RotateTo:
                    from = tr.eulerAngles;
                    to = AxisArgs(from);
                    to = new Vector3(from.x + DeltaAngle(from.x, to.x), from.y + DeltaAngle(from.y, to.y), from.z + DeltaAngle(from.z, to.z));
                    break;
                case Kind.ScaleTo:
                case Kind.ScaleBy:
                    from = tr.localScale;
                    to = AxisArgs(kind == Kind.ScaleTo ? from : Vector3.one);
                    if (kind == Kind.ScaleBy) to = new Vector3(from.x * to.x, from.y * to.y, from.z * to.z);
                    break;
                case Kind.Value:
                    from = ToVector3(args["from"], out valueDims);
                    to = ToVector3(args["to"], out valueDims);
                    break;
                case Kind.Fade:
                    sprites = GetComponents<SpriteRenderer>();
                    alphaFrom = new float[sprites.Length];
                    for (int i = 0; i < sprites.Length; i++) alphaFrom[i] = sprites[i].color.a;
                    CameraFadeOverlay o = GetComponent<CameraFadeOverlay>();
                    from = new Vector3(o != null ? o.alpha : 0, 0, 0);
                    to = new Vector3(Arg("alpha", Arg("amount", 0)), 0, 0);
                    break;
            }
        }

        static float DeltaAngle(float a, float b)
        {
            float d = (b - a) % 360f;
            if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
            return d;
        }

        void Apply(float p)
        {
            float e = Ease(ease, p);
            Vector3 v = from + (to - from) * e;
            Transform tr = transform;
            switch (kind)
            {
                case Kind.MoveTo: tr.position = v; break;
                case Kind.MoveBy: tr.Translate(to * (e - lastEase)); break;
                case Kind.RotateBy: tr.Rotate(to * (e - lastEase)); break;
                case Kind.RotateTo: tr.eulerAngles = v; break;
                case Kind.ScaleTo:
                case Kind.ScaleBy: tr.localScale = v; break;
                case Kind.Value:
                    object value = valueDims == 1 ? v.x : valueDims == 2 ? (object)new Vector2(v.x, v.y) : v;
                    CallBack("onupdate", value);
                    break;
                case Kind.Fade:
                    for (int i = 0; i < sprites.Length; i++)
                    {
                        Color c = sprites[i].color;
                        c.a = alphaFrom[i] + (to.x - alphaFrom[i]) * e;
                        sprites[i].color = c;
                    }
                    CameraFadeOverlay o = GetComponent<CameraFadeOverlay>();
                    if (o != null) o.alpha = v.x;
                    break;
            }
            lastEase = e;
            if (kind != Kind.Value) CallBack("onupdate", null);
        }

        /// <summary>iTween's easing curves, normalised to 0..1 (Robert Penner's equations).</summary>
        static float Ease(EaseType type, float t)
        {
            switch (type)
            {
                case EaseType.linear: return t;
                case EaseType.easeOutQuad: return 1f - (1f - t) * (1f - t);
                case EaseType.easeInCubic: return t * t * t;
                case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - MathF.Pow(2f - 2f * t, 3f) / 2f;
                case EaseType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - MathF.Pow(2f - 2f * t, 4f) / 2f;
                case EaseType.easeInExpo: return MathF.Pow(2f, 10f * (t - 1f));
                case EaseType.easeOutExpo: return 1f - MathF.Pow(2f, -10f * t);
                case EaseType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
                case EaseType.easeInOutElastic:
                    {
                        if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                        const float period = 0.3f, s = period / 4f;
                        float u = 2f * t - 1f, wave = MathF.Sin((u - s) * 2f * MathF.PI / period);
                        return u < 0f ? -0.5f * MathF.Pow(2f, 10f * u) * wave : 0.5f * MathF.Pow(2f, -10f * u) * wave + 1f;
                    }
            }
            return t;
        }

        // ---- paths ----

        /// <summary>Adds the two extrapolated end control points a Catmull-Rom spline through path needs (closed loops wrap).</summary>
        public static Vector3[] PathControlPointGenerator(Vector3[] path)
        {
            Vector3[] v = new Vector3[path.Length + 2];
            Array.Copy(path, 0, v, 1, path.Length);
            int n = v.Length;
            if (path.Length < 2) { v[0] = v[1]; v[n - 1] = v[n - 2]; return v; }
            v[0] = v[1] + (v[1] - v[2]);
            v[n - 1] = v[n - 2] + (v[n - 2] - v[n - 3]);
            if (v[1] == v[n - 2] && n > 4)
            {
                v[0] = v[n - 3];
                v[n - 1] = v[2];
            }
            return v;
        }

        /// <summary>The point at t (0..1) on the spline through control points pts.</summary>
        static Vector3 Interp(Vector3[] pts, float t)
        {
            int sections = pts.Length - 3;
            if (sections < 1) return pts[pts.Length > 1 ? 1 : 0];
            t = Math.Max(0f, Math.Min(1f, t));
            int cur = Math.Min((int)Math.Floor(t * sections), sections - 1);
            float u = t * sections - cur;
            Vector3 a = pts[cur], b = pts[cur + 1], c = pts[cur + 2], d = pts[cur + 3];
            return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
        }

        static Vector3[] Positions(Transform[] path)
        {
            Vector3[] v = new Vector3[path.Length];
            for (int i = 0; i < path.Length; i++) v[i] = path[i].position;
            return v;
        }

        public static Vector3 PointOnPath(Transform[] path, float percent)
        {
            return Interp(PathControlPointGenerator(Positions(path)), percent);
        }

        /// <summary>generate false: path already holds the control points from PathControlPointGenerator.</summary>
        public static Vector3 PointOnPath(Vector3[] path, float percent, bool generate = true)
        {
            return Interp(generate ? PathControlPointGenerator(path) : path, percent);
        }

        public static void PutOnPath(GameObject target, Transform[] path, float percent)
        {
            target.transform.position = PointOnPath(path, percent);
        }

        public static void PutOnPath(GameObject target, Vector3[] path, float percent, bool generate = true)
        {
            target.transform.position = PointOnPath(path, percent, generate);
        }

        /// <summary>
        /// The percentage (0..1) of the point on the path nearest to point. isControlPath: path already holds the control
        /// points; refine: narrow the sampled answer down by bisection.
        /// </summary>
        public static float getPercent(Vector3[] path, bool isControlPath, Vector3 point, bool refine)
        {
            Vector3[] pts = isControlPath ? path : PathControlPointGenerator(path);
            int samples = Math.Max(1, (pts.Length - 2) * 20);
            float best = 0, bestDist = float.MaxValue;
            for (int i = 0; i <= samples; i++)
            {
                float t = (float)i / samples, d = (Interp(pts, t) - point).sqrMagnitude;
                if (d < bestDist) { bestDist = d; best = t; }
            }
            if (!refine) return best;
            float lo = Math.Max(0f, best - 1f / samples), hi = Math.Min(1f, best + 1f / samples);
            for (int i = 0; i < 30; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if ((Interp(pts, m1) - point).sqrMagnitude < (Interp(pts, m2) - point).sqrMagnitude) hi = m2; else lo = m1;
            }
            return (lo + hi) / 2f;
        }

        public static void DrawPath(Transform[] path, Color color)
        {
            DrawSpline(PathControlPointGenerator(Positions(path)), path.Length * 20, color);
        }

        /// <summary>Draws the path whose nodes are offsets from origin.</summary>
        public static void DrawPath(Vector3[] path, Color color, Vector3 origin)
        {
            Vector3[] world = new Vector3[path.Length];
            for (int i = 0; i < path.Length; i++) world[i] = path[i] + origin;
            DrawSpline(PathControlPointGenerator(world), path.Length * 20, color);
        }

        static void DrawSpline(Vector3[] pts, int steps, Color color)
        {
            Gizmos.color = color;
            Vector3 prev = Interp(pts, 0);
            for (int i = 1; i <= steps; i++)
            {
                Vector3 cur = Interp(pts, (float)i / steps);
                Gizmos.DrawLine(cur, prev);
                prev = cur;
            }
        }

        /// <summary>The spline through nodes sampled at precision points per node, as 2D points (for an EdgeCollider2D).</summary>
        public static List<Vector2> getPathCollider(Vector3[] nodes, int precision)
        {
            Vector3[] pts = PathControlPointGenerator(nodes);
            int steps = Math.Max(1, nodes.Length * Math.Max(1, precision));
            List<Vector2> list = new List<Vector2>(steps + 1);
            for (int i = 0; i <= steps; i++)
            {
                Vector3 p = Interp(pts, (float)i / steps);
                list.Add(new Vector2(p.x, p.y));
            }
            return list;
        }
    }
}
