// Stand-in for Mirror's NetworkRoomManager: in the room scene (onlineScene) each connection gets a
// room player (kept across scene loads); allPlayersReady loads GameplayScene, where each connection
// gets playerPrefab; changing back to the room scene makes live room players the players again.
using System.Linq;
using UnityEngine;

namespace Mirror
{
    public class NetworkRoomManager : NetworkManager
    {
        public NetworkRoomPlayer roomPlayerPrefab;

        [Scene]
        public string GameplayScene;

        bool ready;

        /// <summary>Set true on the server when everyone is ready: the game scene loads.</summary>
        public bool allPlayersReady
        {
            get => ready;
            set
            {
                bool was = ready;
                ready = value;
                if (value && !was)
                {
                    ServerChangeScene(GameplayScene);
                }
            }
        }

        public virtual void OnRoomServerConnect(NetworkConnection conn) { }
        public virtual void OnRoomServerDisconnect(NetworkConnection conn) { }
        public virtual void OnRoomClientDisconnect(NetworkConnection conn) { }
        public virtual void OnRoomStopServer() { }

        internal override void OnServerDisconnect(NetworkConnection conn)
        {
            ready = false;
            OnRoomServerDisconnect(conn);
        }

        internal override void OnClientDisconnect(NetworkConnection conn) => OnRoomClientDisconnect(conn);

        internal override void OnStopServer() => OnRoomStopServer();

        internal override void OnServerAddPlayer(NetworkConnection conn)
        {
            if (!IsSceneActive(onlineScene))
            {
                base.OnServerAddPlayer(conn);
                return;
            }
            ready = false;
            GameObject roomPlayer = Instantiate(roomPlayerPrefab.gameObject);
            DontDestroyOnLoad(roomPlayer);
            NetworkServer.AddPlayerForConnection(conn, roomPlayer);
        }

        public override void ServerChangeScene(string newSceneName)
        {
            if (newSceneName == onlineScene)
            {
                foreach (NetworkConnection conn in NetworkServer.connections.Values)
                {
                    NetworkIdentity roomPlayer = conn.owned.FirstOrDefault(IsRoomPlayer);
                    if (roomPlayer != null)
                    {
                        conn.identity = roomPlayer;
                    }
                }
                ready = false;
            }
            base.ServerChangeScene(newSceneName);
        }

        /// <summary>Each connection without a live room player (in the room) gets its player.</summary>
        internal override void OnServerSceneChanged(string sceneName)
        {
            foreach (NetworkConnection conn in NetworkServer.connections.Values.OrderBy(c => c.connectionId).ToList())
            {
                if (sceneName != onlineScene || !IsRoomPlayer(conn.identity))
                {
                    NetworkServer.Safe(() => OnServerAddPlayer(conn));
                }
            }
        }

        static bool IsRoomPlayer(NetworkIdentity identity) => identity != null && identity.GetComponent<NetworkRoomPlayer>() != null;
    }
}
