// Stand-in for the Unity engine (not the engine): Camera (world/screen/viewport mapping computed from its transform), Canvas
// (a root canvas in screen space is sized to the screen), CanvasRenderer; they draw nothing.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2, OverlayCamera = 1 }
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public static Camera[] allCameras { get { return Array.ConvertAll(FindObjectsOfType(typeof(Camera)), o => (Camera)o); } }
        public static int allCamerasCount { get { return allCameras.Length; } }
        public static Camera main { get { return Array.Find(allCameras, c => c.CompareTag("MainCamera")); } }
        public static Camera current { get { return null; } }

        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        float? aspectSet;
        public float aspect { get { return aspectSet ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); } set { aspectSet = value; } }
        public void ResetAspect() { aspectSet = null; }
        float fullW { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        float fullH { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public int pixelWidth { get { return (int)(fullW * rect.width); } }
        public int pixelHeight { get { return (int)(fullH * rect.height); } }
        public Rect pixelRect { get { return new Rect(fullW * rect.x, fullH * rect.y, pixelWidth, pixelHeight); } }
        public void Render() { }

        // camera space here: x right, y up, z forward (the distance in front of the camera)
        Vector3 ViewToWorld(float vx, float vy, float z)
        {
            float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0) * z;
            Vector3 local = new Vector3((vx * 2f - 1f) * h * aspect, (vy * 2f - 1f) * h, z);
            return transform.position + transform.rotation * local;
        }
        Vector3 WorldToView(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0) * local.z;
            if (h == 0f) h = 1e-7f;
            return new Vector3(local.x / (h * aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) { return ViewToWorld(v.x, v.y, v.z); }
        public Vector3 WorldToViewportPoint(Vector3 p) { return WorldToView(p); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToView(p)); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 a = ViewToWorld(v.x, v.y, nearClipPlane);
            Vector3 d = orthographic ? transform.rotation * Vector3.forward : a - transform.position;
            return new Ray(a, d);
        }
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
        public int sortingOrder, sortingLayerID, renderOrder;
        public string sortingLayerName = "Default";
        public float planeDistance = 100f, scaleFactor = 1f, referencePixelsPerUnit = 100f;
        public bool overrideSorting, pixelPerfect, isRootCanvas = true;
        public static void ForceUpdateCanvases() { }
        void OnEnable() { FitScreen(); }
        /// <summary>A root canvas rendered in screen space gets a RectTransform the size of the screen (in canvas units).</summary>
        internal void FitScreen()
        {
            if (renderMode == RenderMode.WorldSpace || (transform.parent != null && transform.parent.GetComponentInParent<Canvas>() != null)) return;
            if (transform is RectTransform rt) rt.sizeDelta = new Vector2(Screen.width / scaleFactor, Screen.height / scaleFactor);
        }
    }

    public class CanvasRenderer : Component
    {
        Color color = new Color(1f, 1f, 1f, 1f);
        public Color GetColor() { return color; }
        public void SetColor(Color c) { color = c; }
        public float GetAlpha() { return color.a; }
        public void SetAlpha(float a) { color.a = a; }
        public void Clear() { }
    }

    static class RenderMath
    {
        // axis-aligned box around points
        public static Bounds Around(IList<Vector3> pts)
        {
            if (pts == null || pts.Count == 0) return new Bounds(new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f));
            Vector3 lo = pts[0], hi = pts[0];
            foreach (Vector3 p in pts)
            {
                lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
                hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
            }
            return new Bounds((lo + hi) * 0.5f, hi - lo);
        }
        public static Bounds ToWorld(Transform t, Bounds local)
        {
            Vector3 c = local.center, e = local.extents;
            List<Vector3> pts = new List<Vector3>();
            for (int i = 0; i < 8; i++)
                pts.Add(t.TransformPoint(new Vector3(c.x + ((i & 1) == 0 ? -e.x : e.x), c.y + ((i & 2) == 0 ? -e.y : e.y), c.z + ((i & 4) == 0 ? -e.z : e.z))));
            return Around(pts);
        }
    }
}
