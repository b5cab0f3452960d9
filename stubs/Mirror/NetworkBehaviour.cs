// Stand-in for Mirror's NetworkIdentity, NetworkBehaviour and NetworkRoomPlayer. The state is set
// when NetworkServer spawns the object (scene objects after their scene loads, players when added).
namespace Mirror
{
    public class NetworkIdentity : UnityEngine.MonoBehaviour
    {
        public uint netId { get; internal set; }
        public bool isServer { get; internal set; }
        public bool isLocalPlayer { get; internal set; }

        /// <summary>The owner's connection; null for scene objects and once the owner disconnected.</summary>
        public NetworkConnection connectionToClient { get; internal set; }
    }

    public class NetworkBehaviour : UnityEngine.MonoBehaviour
    {
        // Kept after the object is destroyed, so connectionToClient still answers then.
        internal NetworkIdentity identity;

        public NetworkIdentity netIdentity => identity ?? (identity = GetComponentInParent<NetworkIdentity>());
        // Plain reads, as in Unity: they still answer in OnDestroy.
        public bool isServer => netIdentity?.isServer == true;
        public bool isLocalPlayer => netIdentity?.isLocalPlayer == true;
        public NetworkConnection connectionToClient => netIdentity?.connectionToClient;

        public virtual void OnStartServer() { }
        public virtual void OnStartClient() { }
        public virtual void OnStartLocalPlayer() { }
    }

    public class NetworkRoomPlayer : NetworkBehaviour { }
}
