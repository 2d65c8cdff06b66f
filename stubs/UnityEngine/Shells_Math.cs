// Stand-in for the Unity engine (not the engine). Bare declarations, owned by the math helper, to be replaced.
namespace UnityEngine
{
    public struct Vector2 { }
    public struct Vector3 { }
    public struct Vector4 { }
    public struct Quaternion { }
    public struct Matrix4x4 { }
    public static class Mathf { }
    public static class Random { }
    public struct Color { }
    public struct Color32 { }
    public struct Rect { }
    public struct Bounds { }
    public struct Ray { }
    public struct LayerMask { }
}
