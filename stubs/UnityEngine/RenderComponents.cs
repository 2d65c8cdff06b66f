// Stand-in for the Unity engine (not the engine): renderer components (keep their values; bounds computed from sprite/mesh and transform), TextMesh (prints its text when it changes), particles.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        bool instanced;
        public bool enabled = true;
        public bool castShadows = true, receiveShadows = true, useLightProbes;
        public int sortingOrder, sortingLayerID, lightmapIndex = -1;
        public string sortingLayerName = "Default";
        public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; instanced = false; } }
        public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value == null ? new Material[0] : (Material[])value.Clone(); instanced = false; } }
        // As in the engine, reading material(s) gives this renderer its own copies of the shared materials.
        void Instance()
        {
            if (instanced) return;
            if (mats.Length == 0) mats = new Material[1];
            for (int i = 0; i < mats.Length; i++) mats[i] = mats[i] != null ? new Material(mats[i]) : new Material(Shader.Find("Standard"));
            instanced = true;
        }
        public Material material { get { Instance(); return mats[0]; } set { sharedMaterial = value; instanced = true; } }
        public Material[] materials { get { Instance(); return (Material[])mats.Clone(); } set { sharedMaterials = value; instanced = true; } }
        protected virtual Bounds LocalBounds() { return new Bounds(new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f)); }
        public Bounds bounds { get { return RenderMath.ToWorld(transform, LocalBounds()); } }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; } set { sharedMesh = value; } }
    }

    public class MeshRenderer : Renderer
    {
        protected override Bounds LocalBounds()
        {
            MeshFilter f = gameObject.GetComponent<MeshFilter>();
            return f != null && f.sharedMesh != null ? f.sharedMesh.bounds : base.LocalBounds();
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform rootBone;
        public Transform[] bones = new Transform[0];
        Bounds? local;
        public Bounds localBounds { get { return local ?? (sharedMesh != null ? sharedMesh.bounds : base.LocalBounds()); } set { local = value; } }
        protected override Bounds LocalBounds() { return localBounds; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public bool flipX, flipY;
        protected override Bounds LocalBounds() { return sprite != null ? sprite.bounds : base.LocalBounds(); }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] pts = new Vector3[2];
        public bool useWorldSpace = true;
        public float startWidth = 1f, endWidth = 1f;
        public Color startColor = new Color(1f, 1f, 1f, 1f), endColor = new Color(1f, 1f, 1f, 1f);
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public int positionCount { get { return pts.Length; } set { Array.Resize(ref pts, Math.Max(0, value)); } }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 p) { pts[index] = p; }
        public Vector3 GetPosition(int index) { return pts[index]; }
        protected override Bounds LocalBounds() { return RenderMath.Around(pts); }
    }

    public class TextMesh : Component
    {
        string txt = "";
        public string text { get { return txt; } set { if (value != txt) { txt = value; if (!string.IsNullOrEmpty(value)) EngineHost.Print("[text] " + value); } } }
        public Color color = new Color(1f, 1f, 1f, 1f);
        public TextAnchor anchor = TextAnchor.UpperLeft;
        public TextAlignment alignment = TextAlignment.Left;
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public float characterSize = 1f, lineSpacing = 1f, offsetZ, tabSize = 4f;
        public bool richText = true;
    }

    public class ParticleSystem : Component
    {
        bool playing, paused;
        public float startSize = 1f, startLifetime = 5f, startSpeed = 5f, startDelay, startRotation, duration = 5f, playbackSpeed = 1f, emissionRate = 10f, gravityModifier, time;
        public Color startColor = new Color(1f, 1f, 1f, 1f);
        public bool loop = true, playOnAwake = true, enableEmission = true;
        public int maxParticles = 1000, particleCount;
        public bool isPlaying { get { return playing && !paused; } }
        public bool isPaused { get { return paused; } }
        public bool isStopped { get { return !playing; } }
        public bool IsAlive() { return playing; }
        public bool IsAlive(bool withChildren) { return playing; }
        IEnumerable<ParticleSystem> Tree(bool withChildren) { return withChildren && gameObject != null ? gameObject.GetComponentsInChildren<ParticleSystem>() : new[] { this }; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) { p.playing = true; p.paused = false; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) { p.playing = false; p.paused = false; p.time = 0f; } }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) p.paused = true; }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { foreach (ParticleSystem p in Tree(withChildren)) p.particleCount = 0; }
        public void Simulate(float t) { time += t; }
        public void Emit(int count) { particleCount = Math.Min(maxParticles, particleCount + count); }
    }

    // The engine's legacy (pre-5.x) particle emitter.
    public class ParticleEmitter : Component
    {
        public bool emit = true, enabled = true, useWorldSpace;
        public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3f, maxEnergy = 3f, minEmission = 50f, maxEmission = 50f;
        public int particleCount;
        public void Emit() { }
        public void Emit(int count) { particleCount += count; }
        public void ClearParticles() { particleCount = 0; }
    }
}
