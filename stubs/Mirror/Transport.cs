// Stand-in for Mirror's Transport (and FizzySteamworks, the Steam transport the game's manager
// holds). Nothing travels over a network here: the transport is where simulated remote clients
// arrive (stand-in-only API, not Mirror's); they leave by NetworkConnection.Disconnect.
namespace Mirror
{
    public class Transport : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Stand-in only: a remote client connects to the running server with this address (a
        /// Steam ID as a decimal string). OnServerConnect runs, then its player object is spawned
        /// (the room player in the room scene, playerPrefab in a game scene). Returns the server's
        /// connection to it, or null when no server is running.
        /// </summary>
        public NetworkConnection RemoteConnect(string address) => NetworkServer.Connect(address);
    }
}

namespace Mirror.FizzySteam
{
    public class FizzySteamworks : Transport { }
}
