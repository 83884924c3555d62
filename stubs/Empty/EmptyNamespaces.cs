// Stand-in for namespaces the game imports but uses nothing from (FreeDraw, Nifty, Nifty.Utility, UnityEngine.Networking, UnityEngine.SocialPlatforms.Impl, UnityEditor).
// A namespace only exists in a referenced assembly when it holds a type, so each gets one internal marker.
namespace FreeDraw { internal static class EmptyNamespaceMarker { } }
namespace Nifty { internal static class EmptyNamespaceMarker { } }
namespace Nifty.Utility { internal static class EmptyNamespaceMarker { } }
namespace UnityEngine.Networking { internal static class EmptyNamespaceMarker { } }
namespace UnityEngine.SocialPlatforms.Impl { internal static class EmptyNamespaceMarker { } }
namespace UnityEditor { internal static class EmptyNamespaceMarker { } }
