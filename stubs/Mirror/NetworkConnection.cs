// Stand-in for Mirror's NetworkConnection: one link between the server and a client, the host's
// own (address "localhost") or a simulated remote one (address = the client's Steam ID).
using System.Collections.Generic;

namespace Mirror
{
    public class NetworkConnection
    {
        public readonly int connectionId;
        public readonly string address;

        /// <summary>The connection's current player object.</summary>
        public NetworkIdentity identity { get; internal set; }

        /// <summary>Every object spawned for this connection (room and game player), destroyed ones too.</summary>
        internal readonly List<NetworkIdentity> owned = new List<NetworkIdentity>();

        internal NetworkConnection(int connectionId, string address)
        {
            this.connectionId = connectionId;
            this.address = address;
        }

        /// <summary>
        /// Server side: drops the client. The manager's OnServerDisconnect runs, then the
        /// connection's objects are destroyed.
        /// </summary>
        public void Disconnect() => NetworkServer.Disconnect(this);

        public override string ToString() => $"connection({connectionId})";
    }
}
