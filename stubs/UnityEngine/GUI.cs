// Stand-in for the Unity engine (not the engine): IMGUI. Draws nothing; texts shown are reported to EngineHost.ShowText, buttons answer the host's mouse presses, GUI.matrix and groups work, text sizes are estimated.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Ignore = 11, Used = 12 }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class Event
    {
        public static Event current { get; set; } = new Event { type = EventType.Layout };
        public EventType type;
        public EventType rawType { get { return type; } }
        public int button, clickCount;
        public KeyCode keyCode;
        public char character;
        public Vector2 delta;
        public bool shift, control, alt, command;
        public bool isMouse { get { return type <= EventType.MouseDrag; } }
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
        Vector2? pos;
        // where the host's mouse is, in the current GUI space (top-left origin, through GUI.matrix and groups) unless set
        public Vector2 mousePosition
        {
            get
            {
                if (pos.HasValue) return pos.Value;
                Vector3 m = Input.mousePosition;
                return GUIUtility.ScreenToGUIPoint(new Vector2(m.x, Screen.height - m.y));
            }
            set { pos = value; }
        }
        public void Use() { type = EventType.Used; }
        static int mouseDownPassFrame = -1;
#pragma warning disable CA2255   // a library module initializer: it hooks the GUI passes before the host's first frame
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            EngineHost.GUIEvent += t =>
            {
                if (t == EventType.MouseDown) mouseDownPassFrame = Time.frameCount;
                current = new Event { type = t, button = 0, clickCount = t <= EventType.MouseUp ? 1 : 0 };
                GUI.BeginPass();
            };
        }
#pragma warning restore CA2255
        // true in the one GUI pass of this frame that should act on a press of the host's mouse
        internal static bool PressedNow
        {
            get
            {
                EventType t = current.type;
                return t == EventType.MouseDown || (t == EventType.Repaint && Input.GetMouseButtonDown(0) && mouseDownPassFrame != Time.frameCount);
            }
        }
    }

    public class GUIContent
    {
        public static GUIContent none { get { return new GUIContent(""); } }
        public string text = "";
        public Texture image;
        public string tooltip = "";
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = new Color(0f, 0f, 0f, 1f);
    }

    public class GUIStyle
    {
        public static GUIStyle none { get { return new GUIStyle(); } }
        public string name = "";
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap, richText = true, stretchWidth = true, stretchHeight;
        public float fixedWidth, fixedHeight;
        public Vector2 contentOffset;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState(),
            onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
            wordWrap = other.wordWrap; richText = other.richText; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight; contentOffset = other.contentOffset;
            normal = Copy(other.normal); hover = Copy(other.hover); active = Copy(other.active); focused = Copy(other.focused);
            onNormal = Copy(other.onNormal); onHover = Copy(other.onHover); onActive = Copy(other.onActive); onFocused = Copy(other.onFocused);
        }
        static GUIStyleState Copy(GUIStyleState s) { return new GUIStyleState { background = s.background, textColor = s.textColor }; }
        public static implicit operator GUIStyle(string styleName) { return GUI.skin.GetStyle(styleName); }

        // Text metrics are estimates: a character is 0.6 × the font size wide (a CJK/full-width one 1 ×), a line 1.2 × high.
        float Size { get { return fontSize > 0 ? fontSize : (font != null && font.fontSize > 0 ? font.fontSize : 13); } }
        public float lineHeight { get { return (float)Math.Round(Size * 1.2f); } }
        static bool Wide(char c) { return c >= 0x2E80 && c <= 0xD7FF || c >= 0xF900 && c <= 0xFAFF || c >= 0xFE30 && c <= 0xFE4F || c >= 0xFF00 && c <= 0xFF60 || c >= 0xFFE0 && c <= 0xFFE6; }
        float Width(string s) { float w = 0f; foreach (char c in s) w += Wide(c) ? Size : Size * 0.6f; return w; }
        List<string> Lines(string text, float wrapWidth)
        {
            List<string> lines = new List<string>();
            foreach (string raw in (text ?? "").Replace("\r", "").Split('\n'))
            {
                if (wrapWidth <= 0f || !wordWrap) { lines.Add(raw); continue; }
                string cur = "";
                foreach (char c in raw)
                {
                    if (cur.Length > 0 && Width(cur + c) > wrapWidth) { lines.Add(cur); cur = ""; }
                    cur += c;
                }
                lines.Add(cur);
            }
            return lines;
        }
        public Vector2 CalcSize(GUIContent content)
        {
            float w = 0f;
            List<string> lines = Lines(content != null ? content.text : "", 0f);
            foreach (string l in lines) w = Math.Max(w, Width(l));
            if (content != null && content.image != null) w += content.image.width;
            return new Vector2(fixedWidth > 0f ? fixedWidth : w, fixedHeight > 0f ? fixedHeight : lineHeight * lines.Count);
        }
        public float CalcHeight(GUIContent content, float width)
        {
            return fixedHeight > 0f ? fixedHeight : lineHeight * Lines(content != null ? content.text : "", width).Count;
        }
        public void CalcMinMaxWidth(GUIContent content, out float minWidth, out float maxWidth) { minWidth = maxWidth = CalcSize(content).x; }
    }

    public class GUISkin : ScriptableObject
    {
        public Font font;
        public GUIStyle box = new GUIStyle { name = "box", alignment = TextAnchor.UpperCenter },
            button = new GUIStyle { name = "button", alignment = TextAnchor.MiddleCenter },
            label = new GUIStyle { name = "label", wordWrap = true },
            textField = new GUIStyle { name = "textfield" },
            textArea = new GUIStyle { name = "textarea", wordWrap = true },
            toggle = new GUIStyle { name = "toggle" },
            window = new GUIStyle { name = "window" };
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle FindStyle(string styleName)
        {
            foreach (GUIStyle s in new[] { box, button, label, textField, textArea, toggle, window }) if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            return Array.Find(customStyles, s => s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase));
        }
        public GUIStyle GetStyle(string styleName) { return FindStyle(styleName) ?? new GUIStyle(); }
    }

    public class GUI
    {
        static GUISkin builtIn, current;
        public static GUISkin skin { get { if (current == null) current = builtIn ?? (builtIn = ScriptableObject.CreateInstance<GUISkin>()); return current; } set { current = value; } }
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static Color color = Color.white, contentColor = Color.white, backgroundColor = Color.white;
        public static int depth;
        public static bool enabled = true, changed;
        public static string tooltip = "";
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        internal static Vector2 GroupOffset { get { return groups.Count > 0 ? groups.Peek() : new Vector2(0f, 0f); } }
        // each GUI pass starts from the default state, as the engine's does
        internal static void BeginPass()
        {
            matrix = Matrix4x4.identity; color = contentColor = backgroundColor = Color.white;
            enabled = true; changed = false; groups.Clear();
        }
        public static void BeginGroup(Rect position) { groups.Push(GroupOffset + position.position); }
        public static void BeginGroup(Rect position, string text) { BeginGroup(position); Show(text); }
        public static void BeginGroup(Rect position, GUIContent content) { BeginGroup(position, content != null ? content.text : null); }
        public static void BeginGroup(Rect position, GUIStyle style) { BeginGroup(position); }
        public static void BeginGroup(Rect position, string text, GUIStyle style) { BeginGroup(position, text); }
        public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }

        static void Show(string text) { if (!string.IsNullOrEmpty(text)) EngineHost.ShowText(text); }
        static bool Inside(Rect r) { return r.Contains(Event.current.mousePosition); }

        public static void Label(Rect position, string text) { Show(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Show(text); }
        public static void Label(Rect position, GUIContent content) { Show(content != null ? content.text : null); }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { Label(position, content); }
        public static void Label(Rect position, Texture image) { }
        public static void Label(Rect position, Texture image, GUIStyle style) { }
        public static void Box(Rect position, string text) { Show(text); }
        public static void Box(Rect position, string text, GUIStyle style) { Show(text); }
        public static void Box(Rect position, GUIContent content) { Label(position, content); }
        public static void Box(Rect position, GUIContent content, GUIStyle style) { Label(position, content); }
        public static void Box(Rect position, Texture image) { }
        // True when the host's mouse went down inside the button in this frame.
        public static bool Button(Rect position, string text) { Show(text); return enabled && Event.PressedNow && Inside(position); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
        public static bool Button(Rect position, GUIContent content) { return Button(position, content != null ? content.text : null); }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Button(position, content); }
        public static bool Button(Rect position, Texture image) { return Button(position, (string)null); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, (string)null); }
        public static string TextArea(Rect position, string text) { return TextArea(position, text, -1); }
        public static string TextArea(Rect position, string text, int maxLength) { Show(text); return text; }
        public static string TextArea(Rect position, string text, GUIStyle style) { return TextArea(position, text, -1); }
        public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) { return TextArea(position, text, maxLength); }
        public static string TextField(Rect position, string text) { return TextArea(position, text, -1); }
        public static string TextField(Rect position, string text, int maxLength) { return TextArea(position, text, maxLength); }
        public static string TextField(Rect position, string text, GUIStyle style) { return TextArea(position, text, -1); }
        public static string PasswordField(Rect position, string password, char maskChar) { Show(password == null ? null : new string(maskChar, password.Length)); return password; }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }
    }

    public class GUIUtility
    {
        public static int hotControl, keyboardControl;
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
            Vector3 p = pivotPoint + GUI.GroupOffset;   // as in the engine, the pivot is not mapped through GUI.matrix
            GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, Vector3.one) * Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1f))
                * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            Vector3 p = pivotPoint + GUI.GroupOffset;
            GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, Vector3.one) * Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 0f, angle), Vector3.one)
                * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
        // screen here means the GUI screen space: pixels from the top-left corner
        public static Vector2 GUIToScreenPoint(Vector2 guiPoint) { Vector3 p = GUI.matrix.MultiplyPoint(guiPoint + GUI.GroupOffset); return new Vector2(p.x, p.y); }
        public static Vector2 ScreenToGUIPoint(Vector2 screenPoint) { Vector3 p = GUI.matrix.inverse.MultiplyPoint(screenPoint); return new Vector2(p.x, p.y) - GUI.GroupOffset; }
    }

    public class Gizmos
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
