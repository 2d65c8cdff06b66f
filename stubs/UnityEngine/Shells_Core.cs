// Stand-in for the Unity engine (not the engine). Bare declarations, owned by the core helper, to be replaced
// type by type by real stand-in code in other files of this folder (delete a line here when its type is written).
using System;
namespace UnityEngine
{
    public class Object { }
    public class Component : Object { }
    public class Behaviour : Component { }
    public class MonoBehaviour : Behaviour { }
    public class GameObject : Object { }
    public class Transform : Component { }
    public class RectTransform : Transform { }
    public class ScriptableObject : Object { }
    public class TextAsset : Object { }
    public class AssetBundle : Object { }
    public class AssetBundleCreateRequest : AsyncOperation { }
    public class AsyncOperation : YieldInstruction { }
    public class YieldInstruction { }
    public class Coroutine : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WWW : IDisposable { public void Dispose() { } }
    public class WWWForm { }
    public static class Time { }
    public static class Screen { }
    public static class Input { }
    public struct Touch { }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None }
    public static class Resources { }
    public static class PlayerPrefs { }
    public static class Application { }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public static class Debug { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class ContextMenu : Attribute { public ContextMenu(string name) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    public class SerializeField : Attribute { }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
    public static class StaticBatchingUtility { }
    public class AndroidJavaObject : IDisposable { public void Dispose() { } }
    public class AndroidJavaClass : AndroidJavaObject { }
}
namespace UnityEngine.SceneManagement { public static class SceneManager { } }
namespace UnityEngine.Events { public delegate void UnityAction(); }
namespace UnityEngine.Networking { public class UnityWebRequest { } }
