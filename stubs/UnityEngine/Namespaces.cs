// Stand-in for the Unity engine (not the engine): declares the engine's namespaces.
namespace UnityEngine { }
namespace UnityEngine.UI { }
namespace UnityEngine.EventSystems { }
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Events { }
namespace UnityEngine.Networking { }
