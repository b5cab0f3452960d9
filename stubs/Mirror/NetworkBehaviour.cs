// Stand-in for Mirror's NetworkIdentity, NetworkBehaviour and NetworkRoomPlayer. The state is set
// when NetworkServer spawns the object (scene objects after their scene loads, players when added).
// RemoteCall is where the weaver (Weaver/Weaver.cs) hands every remote call.
using System;
using System.Linq;
using System.Reflection;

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

        // Set while a call read back is being run, so that its method's body goes on.
        static bool delivering;

        /// <summary>
        /// Woven into the start of every [Command], [ClientRpc] and [TargetRpc]: writes the call with
        /// NetworkWriter, reads it back with NetworkReader and runs the method on the values read back
        /// (the server and the host's client are this process). A [TargetRpc] runs only on its
        /// connection's machine: for a simulated player it is handed, as read, to that machine
        /// (NetworkServer.RemoteTargetRpc) and not run here. Returns true
        /// when the call was taken; false when this is that run itself, and the body goes on.
        /// </summary>
        protected bool RemoteCall(RuntimeMethodHandle handle, object[] args)
        {
            if (delivering)
            {
                delivering = false;
                return false;
            }
            MethodInfo method = (MethodInfo)MethodBase.GetMethodFromHandle(handle);
            Type[] types = method.GetParameters().Select(p => p.ParameterType).ToArray();
            // A [TargetRpc]'s connection says where it goes: it is not part of the message.
            int first = method.IsDefined(typeof(TargetRpcAttribute)) ? 1 : 0;
            NetworkWriter writer = new NetworkWriter();
            for (int i = first; i < args.Length; i++)
            {
                Codecs.Write(writer, types[i], args[i]);
            }
            NetworkReader reader = new NetworkReader(writer.ToArray());
            object[] values = args.Select((a, i) => i < first ? a : Codecs.Read(reader, types[i])).ToArray();
            if (first == 1 && args[0] != NetworkServer.localConnection)
            {
                NetworkServer.Safe(() => NetworkServer.TargetRpcSent((NetworkConnection)args[0], method.Name, values));
                return true;
            }
            NetworkServer.Safe(() =>
            {
                try
                {
                    delivering = true;
                    method.Invoke(this, values);
                }
                finally
                {
                    delivering = false;
                }
            });
            return true;
        }
    }

    public class NetworkRoomPlayer : NetworkBehaviour { }
}
