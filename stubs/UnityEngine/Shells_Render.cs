// Stand-in for the Unity engine (not the engine). Bare declarations, owned by the render/UI helper, to be replaced.
namespace UnityEngine
{
    public class Camera : Behaviour { }
    public class Canvas : Behaviour { }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Graphics { }
    public class Mesh : Object { }
    public class Material : Object { }
    public class Shader : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class RenderTexture : Texture { }
    public enum TextureFormat { Alpha8 = 1, ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public class Sprite : Object { }
    public class Renderer : Component { }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer { }
    public class MeshFilter : Component { }
    public class TextMesh : Component { }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public class Font : Object { }
    public class ParticleSystem : Component { }
    public class AudioSource : Behaviour { }
    public class AudioClip : Object { }
    public class AudioListener : Behaviour { }
    public class Animator : Behaviour { }
    public struct AnimatorStateInfo { }
    public struct AnimationInfo { }
    public class AnimationClip : Object { }
    public class RuntimeAnimatorController : Object { }
    public class AnimatorOverrideController : RuntimeAnimatorController { }
    public class AnimationClipPair { }
    public class StateMachineBehaviour : ScriptableObject { public virtual void OnStateEnter(Animator a, AnimatorStateInfo s, int l) { } public virtual void OnStateUpdate(Animator a, AnimatorStateInfo s, int l) { } public virtual void OnStateExit(Animator a, AnimatorStateInfo s, int l) { } }
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class EdgeCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }
    public class Rigidbody2D : Component { }
    public static class Physics2D { }
    public struct RaycastHit2D { }
    public class Collider : Component { }
    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }
    public static class Physics { }
    public struct RaycastHit { }
    public class GUI { }
    public class GUIUtility { }
    public class GUIStyle { }
    public class GUIStyleState { }
    public class GUIContent { }
    public class GUISkin : ScriptableObject { }
    public class Event { }
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8 }
    public class Gizmos { }
}
namespace UnityEngine.UI
{
    public class Graphic : UnityEngine.EventSystems.UIBehaviour { }
    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic { }
    public class RawImage : MaskableGraphic { }
    public class Text : MaskableGraphic { }
    public class Selectable : UnityEngine.EventSystems.UIBehaviour { }
    public class Button : Selectable { }
    public class Slider : Selectable { }
    public class ScrollRect : UnityEngine.EventSystems.UIBehaviour { }
    public class GridLayoutGroup : UnityEngine.EventSystems.UIBehaviour { }
    public class Mask : UnityEngine.EventSystems.UIBehaviour { }
    public interface ICanvasRaycastFilter { }
}
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { }
    public interface IPointerUpHandler : IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { }
    public interface IPointerExitHandler : IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { }
    public interface IUpdateSelectedHandler : IEventSystemHandler { }
    public interface IDragHandler : IEventSystemHandler { }
    public interface IScrollHandler : IEventSystemHandler { }
    public class Physics2DRaycaster : MonoBehaviour { }
}
