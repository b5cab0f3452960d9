// Stand-in for UnityEngine.EventSystems (a plain stand-in): the start delivers clicks as calls of
// the handlers, so only the event system's object is here.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
    public class EventTrigger : MonoBehaviour { }
}

// UnityEngine.Networking and UnityEngine.Animations are named by a using only; nothing of them is called.
// A namespace shows in another assembly only through a public type, hence the markers.
namespace UnityEngine.Networking { public static class NamespaceMarker { } }
namespace UnityEngine.Animations { public static class NamespaceMarker { } }
