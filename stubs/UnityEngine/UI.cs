// Stand-in for the Unity engine (not the engine): uGUI components (UnityEngine.UI) and event-system types (UnityEngine.EventSystems). They keep their values and draw nothing; Text prints its text when it changes; text layout sizes are estimated.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
namespace UnityEngine
{
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize, resizeTextMinSize, resizeTextMaxSize;
        public float lineSpacing, scaleFactor;
        public bool richText, resizeTextForBestFit, updateBounds, generateOutOfBounds;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public Vector2 generationExtents, pivot;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
    }
    // Sizes are the IMGUI estimates (GUIStyle.CalcSize), scaled by the settings' scaleFactor.
    public class TextGenerator
    {
        static GUIStyle Style(TextGenerationSettings s) { return new GUIStyle { font = s.font, fontSize = s.fontSize, fontStyle = s.fontStyle, wordWrap = s.horizontalOverflow == HorizontalWrapMode.Wrap }; }
        static float Scale(TextGenerationSettings s) { return s.scaleFactor > 0f ? s.scaleFactor : 1f; }
        public float GetPreferredWidth(string str, TextGenerationSettings settings) { return Style(settings).CalcSize(new GUIContent(str)).x / Scale(settings); }
        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            GUIStyle st = Style(settings);
            return st.CalcHeight(new GUIContent(str), settings.generationExtents.x) * (settings.lineSpacing > 0f ? settings.lineSpacing : 1f) / Scale(settings);
        }
    }
}
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
        public bool IsDestroyed() { return this == null; }
    }
    public class BaseEventData
    {
        public bool used { get; private set; }
        public GameObject selectedObject;
        public void Use() { used = true; }
        public void Reset() { used = false; }
    }
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public int pointerId, clickCount;
        public float clickTime;
        public Vector2 position, delta, pressPosition, scrollDelta;
        public InputButton button;
        public bool dragging, eligibleForClick, useDragThreshold = true;
        public GameObject pointerEnter, pointerPress, rawPointerPress, pointerDrag;
        public Camera pressEventCamera, enterEventCamera;
        public bool IsPointerMoving() { return delta.x != 0f || delta.y != 0f; }
        public bool IsScrolling() { return scrollDelta.x != 0f || scrollDelta.y != 0f; }
    }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public class Physics2DRaycaster : MonoBehaviour
    {
        public LayerMask eventMask = -1;
        public Camera eventCamera { get { Camera c = GetComponent<Camera>(); return c != null ? c : Camera.main; } }
    }
}
namespace UnityEngine.UI
{
    public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }

    public class Graphic : UIBehaviour
    {
        static Material defaultMat;
        public static Material defaultGraphicMaterial { get { return defaultMat ?? (defaultMat = new Material(Shader.Find("UI/Default"))); } }
        protected Material m_Material;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public bool raycastTarget = true;
        public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }
        public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }
        public virtual Material materialForRendering { get { return material; } }
        public virtual Texture mainTexture { get { return null; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public CanvasRenderer canvasRenderer { get { CanvasRenderer c = GetComponent<CanvasRenderer>(); return c != null ? c : gameObject.AddComponent<CanvasRenderer>(); } }
        public virtual void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetNativeSize() { }
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { color = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, color.a); }
    }
    public class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginHorizontal { Left, Right }
        public enum OriginVertical { Bottom, Top }
        public Sprite sprite;
        Sprite over;
        public Sprite overrideSprite { get { return over != null ? over : sprite; } set { over = value; } }
        public Type type = Type.Simple;
        public FillMethod fillMethod = FillMethod.Radial360;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Math.Min(1f, Math.Max(0f, value)); } }
        public int fillOrigin;
        public bool fillClockwise = true, fillCenter = true, preserveAspect;
        public override Texture mainTexture { get { return overrideSprite != null ? overrideSprite.texture : null; } }
        public bool hasBorder { get { Sprite s = overrideSprite; return s != null && (s.border.x != 0f || s.border.y != 0f || s.border.z != 0f || s.border.w != 0f); } }
        public override void SetNativeSize()
        {
            Sprite s = overrideSprite;
            if (s != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
        public override Texture mainTexture { get { return texture; } }
        public override void SetNativeSize()
        {
            if (texture != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(texture.width * uvRect.width, texture.height * uvRect.height);
        }
    }

    public class Text : MaskableGraphic
    {
        string txt = "";
        public virtual string text { get { return txt; } set { value = value ?? ""; if (value != txt) { txt = value; if (value.Length > 0) EngineHost.Print("[text] " + value); } } }
        public Font font;
        public int fontSize = 14, resizeTextMinSize = 10, resizeTextMaxSize = 40;
        public FontStyle fontStyle;
        public TextAnchor alignment = TextAnchor.UpperLeft;
        public float lineSpacing = 1f;
        public bool supportRichText = true, resizeTextForBestFit, alignByGeometry;
        public HorizontalWrapMode horizontalOverflow = HorizontalWrapMode.Wrap;
        public VerticalWrapMode verticalOverflow = VerticalWrapMode.Truncate;
        TextGenerator gen, genLayout;
        public TextGenerator cachedTextGenerator { get { return gen ?? (gen = new TextGenerator()); } }
        public TextGenerator cachedTextGeneratorForLayout { get { return genLayout ?? (genLayout = new TextGenerator()); } }
        public override Texture mainTexture { get { return font != null && font.material != null ? font.material.mainTexture : null; } }
        public float pixelsPerUnit { get { Canvas c = canvas; return c != null ? c.scaleFactor : 1f; } }
        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings
            {
                font = font, color = color, fontSize = fontSize, lineSpacing = lineSpacing, richText = supportRichText, scaleFactor = pixelsPerUnit,
                fontStyle = fontStyle, textAnchor = alignment, resizeTextForBestFit = resizeTextForBestFit, resizeTextMinSize = resizeTextMinSize,
                resizeTextMaxSize = resizeTextMaxSize, generationExtents = extents, pivot = rectTransform != null ? rectTransform.pivot : new Vector2(0.5f, 0.5f),
                horizontalOverflow = horizontalOverflow, verticalOverflow = verticalOverflow, updateBounds = false
            };
        }
        public float preferredWidth { get { return cachedTextGeneratorForLayout.GetPreferredWidth(txt, GetGenerationSettings(new Vector2(0f, 0f))); } }
        public float preferredHeight
        {
            get
            {
                float w = rectTransform != null ? rectTransform.rect.width : 0f;
                return cachedTextGeneratorForLayout.GetPreferredHeight(txt, GetGenerationSettings(new Vector2(w, 0f)));
            }
        }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite, pressedSprite, disabledSprite;
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        public bool interactable = true;
        public Transition transition = Transition.ColorTint;
        public SpriteState spriteState;
        public Graphic targetGraphic;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public Animator animator { get { return GetComponent<Animator>(); } }
        public virtual bool IsInteractable() { return interactable && enabled; }
    }
    public class Button : Selectable { }
    public class Slider : Selectable
    {
        float val;
        public float minValue, maxValue = 1f;
        public bool wholeNumbers;
        public float value
        {
            get { return val; }
            set { float v = Math.Min(Math.Max(value, Math.Min(minValue, maxValue)), Math.Max(minValue, maxValue)); val = wholeNumbers ? (float)Math.Round(v) : v; }
        }
        public float normalizedValue { get { return maxValue == minValue ? 0f : (value - minValue) / (maxValue - minValue); } set { this.value = minValue + (maxValue - minValue) * value; } }
    }
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content, viewport;
        public bool horizontal = true, vertical = true, inertia = true;
        public float elasticity = 0.1f, decelerationRate = 0.135f, scrollSensitivity = 1f;
        public Vector2 velocity, normalizedPosition;
        public float horizontalNormalizedPosition { get { return normalizedPosition.x; } set { normalizedPosition = new Vector2(value, normalizedPosition.y); } }
        public float verticalNormalizedPosition { get { return normalizedPosition.y; } set { normalizedPosition = new Vector2(normalizedPosition.x, value); } }
        public void StopMovement() { velocity = new Vector2(0f, 0f); }
    }
    public class GridLayoutGroup : UIBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize = new Vector2(100f, 100f), spacing;
        public Constraint constraint;
        public int constraintCount = 2;
    }
    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic = true;
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
    }
}
