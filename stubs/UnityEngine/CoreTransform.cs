// Stand-in for the Unity engine (not the engine): Transform and RectTransform. Keeps the hierarchy and the local
// position/rotation/scale; world values are computed from the parent chain with Matrix4x4.TRS.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parent_;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 lpos = Vector3.zero, lscale = Vector3.one;
        internal Quaternion lrot = Quaternion.identity;

        public Transform parent { get => parent_; set => SetParent(value, true); }
        public Transform root { get { Transform t = this; while (t.parent_ != null) t = t.parent_; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetChildCount() => children.Count;
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        public bool hasChanged { get; set; }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parent_) return;
            for (Transform t = p; t != null; t = t.parent_)
                if (t == this) { Debug.LogError("Cannot make " + name + " a child of itself."); return; }
            bool was = go.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            parent_?.children.Remove(this);
            parent_ = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                lscale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            bool now = go.activeInHierarchy;
            if (was != now) EngineHost.ActivationChanged(go, now);
        }
        static float Div(float a, float b) => b == 0f ? a : a / b;

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                if (part == "..") { t = t.parent_; if (t == null) return null; continue; }
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parent_) if (t == p) return true; return false; }

        public int GetSiblingIndex() => parent_ == null ? 0 : parent_.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (parent_ == null) return;
            List<Transform> l = parent_.children;
            l.Remove(this);
            l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null, true); }

        // --- local and world values ---
        public Vector3 localPosition { get => lpos; set => lpos = value; }
        public Quaternion localRotation { get => lrot; set => lrot = value; }
        public Vector3 localScale { get => lscale; set => lscale = value; }
        public Vector3 localEulerAngles { get => lrot.eulerAngles; set => lrot = Quaternion.Euler(value); }
        public Matrix4x4 localToWorldMatrix => parent_ == null ? Matrix4x4.TRS(lpos, lrot, lscale) : parent_.localToWorldMatrix * Matrix4x4.TRS(lpos, lrot, lscale);
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;
        public Vector3 position
        {
            get => parent_ == null ? lpos : parent_.localToWorldMatrix.MultiplyPoint3x4(lpos);
            set => lpos = parent_ == null ? value : parent_.worldToLocalMatrix.MultiplyPoint3x4(value);
        }
        public Quaternion rotation
        {
            get => parent_ == null ? lrot : parent_.rotation * lrot;
            set => lrot = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parent_ == null ? lscale : Vector3.Scale(parent_.lossyScale, lscale);
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);
        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 TransformDirection(float x, float y, float z) => TransformDirection(new Vector3(x, y, z));
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public Vector3 TransformVector(Vector3 v) => localToWorldMatrix.MultiplyVector(v);
        public Vector3 InverseTransformVector(Vector3 v) => worldToLocalMatrix.MultiplyVector(v);

        public void Translate(Vector3 t) => Translate(t, Space.Self);
        public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.World ? t : TransformDirection(t);
        public void Translate(Vector3 t, Transform relativeTo) => position += relativeTo == null ? t : relativeTo.TransformDirection(t);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);

        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) lrot = lrot * q; else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) lrot = lrot * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        /// <summary>Swaps this transform for another kind (AddComponent&lt;RectTransform&gt;), keeping the hierarchy.</summary>
        internal Transform ReplaceWith(Transform n)
        {
            n.go = go; n.parent_ = parent_; n.children = children; n.lpos = lpos; n.lrot = lrot; n.lscale = lscale;
            if (parent_ != null) parent_.children[parent_.children.IndexOf(this)] = n;
            foreach (Transform c in children) c.parent_ = n;
            go.components[0] = n;
            destroyed = true;
            return n;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public enum Edge { Left, Right, Top, Bottom }
        Vector2 aMin = new Vector2(0.5f, 0.5f), aMax = new Vector2(0.5f, 0.5f), piv = new Vector2(0.5f, 0.5f), size = new Vector2(100f, 100f);

        Vector2 ParentSize => parent_ is RectTransform p ? p.rect.size : Vector2.zero;
        /// <summary>The anchor reference point, in the parent's local space.</summary>
        Vector2 AnchorRef
        {
            get
            {
                if (!(parent_ is RectTransform p)) return Vector2.zero;
                Rect pr = p.rect;
                Vector2 a = aMin + Vector2.Scale(aMax - aMin, piv);
                return new Vector2(pr.x + pr.width * a.x, pr.y + pr.height * a.y);
            }
        }
        public Vector2 anchorMin { get => aMin; set { Vector2 ap = anchoredPosition; aMin = value; anchoredPosition = ap; } }
        public Vector2 anchorMax { get => aMax; set { Vector2 ap = anchoredPosition; aMax = value; anchoredPosition = ap; } }
        public Vector2 pivot { get => piv; set { Vector2 ap = anchoredPosition; piv = value; anchoredPosition = ap; } }
        public Vector2 sizeDelta { get => size; set => size = value; }
        public Vector2 anchoredPosition
        {
            get { Vector2 r = AnchorRef; return new Vector2(lpos.x - r.x, lpos.y - r.y); }
            set { Vector2 r = AnchorRef; lpos = new Vector3(value.x + r.x, value.y + r.y, lpos.z); }
        }
        public Vector3 anchoredPosition3D
        {
            get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, lpos.z); }
            set { anchoredPosition = value; lpos.z = value.z; }
        }
        public Rect rect
        {
            get
            {
                Vector2 s = Vector2.Scale(ParentSize, aMax - aMin) + size;
                return new Rect(-piv.x * s.x, -piv.y * s.y, s.x, s.y);
            }
        }
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(size, piv);
            set { Vector2 o = value - offsetMin; size -= o; anchoredPosition += Vector2.Scale(o, Vector2.one - piv); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(size, Vector2.one - piv);
            set { Vector2 o = value - offsetMax; size += o; anchoredPosition += Vector2.Scale(o, piv); }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float s)
        {
            int i = (int)axis;
            float parent = i == 0 ? ParentSize.x : ParentSize.y, span = i == 0 ? aMax.x - aMin.x : aMax.y - aMin.y;
            if (i == 0) size.x = s - parent * span; else size.y = s - parent * span;
        }
        public void GetLocalCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            Matrix4x4 m = localToWorldMatrix;
            for (int i = 0; i < 4; i++) corners[i] = m.MultiplyPoint3x4(corners[i]);
        }
    }
}
