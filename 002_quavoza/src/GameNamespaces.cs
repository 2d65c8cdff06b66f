// Namespaces that the game's files import. Only yxgamemiddle holds something they use; the others
// hold nothing the tree calls, so each gets one internal marker type that lets its using line resolve.
namespace yxgamemiddle
{
    /// <summary>
    /// Canvas slots for paintCanvas. Scene is canvas 1 ("NewUI2/Canvas") when passed as a canvas
    /// index, and layer YXUI1 (under the screen frames in YXUI2) when passed as a son root.
    /// </summary>
    public static class ECanvasType
    {
        public const int Scene = 1;
    }
}
namespace yxmessage { internal static class NamespaceMarker { } }
namespace yxframe { internal static class NamespaceMarker { } }
namespace yxmiddletool { internal static class NamespaceMarker { } }
namespace yxprotobuf { internal static class NamespaceMarker { } }
namespace dataconversion { internal static class NamespaceMarker { } }
namespace proto { internal static class NamespaceMarker { } }
namespace Assets.Scripts { internal static class NamespaceMarker { } }
