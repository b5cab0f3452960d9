// Stand-in for Mirror's NetworkManager, host mode in one process. StartHost starts the server and
// the local client and loads the online scene; once it has loaded, its network objects are spawned,
// the host's connection arrives (OnServerConnect) and players are added (OnServerSceneChanged).
// StartClient dials an address that nobody serves here, so it fails the next frame the way Mirror
// reports it: OnClientDisconnect.
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mirror
{
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;

        public string networkAddress = "localhost";
        public int maxConnections = 100;
        public Transport transport;
        public GameObject playerPrefab;

        /// <summary>The scene StartHost loads (for the room manager, the room scene).</summary>
        [Scene]
        public string onlineScene = "Lobby";

        string loadingScene;
        bool hostStarting;
        Coroutine connecting;

        /// <summary>Connections that have a player object.</summary>
        public int numPlayers => NetworkServer.connections.Values.Count(c => c.identity != null);

        public virtual void Awake()
        {
            if (singleton != null && singleton != this)
            {
                Destroy(gameObject);
                return;
            }
            singleton = this;
            DontDestroyOnLoad(gameObject);
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        #region Start & Stop

        public void StartHost()
        {
            NetworkServer.Listen();
            NetworkClient.active = true;
            NetworkClient.connection = new NetworkConnection(0, "localhost");
            hostStarting = true;
            ServerChangeScene(onlineScene);
        }

        public void StartClient()
        {
            NetworkClient.active = true;
            NetworkClient.connection = new NetworkConnection(0, networkAddress);
            connecting = StartCoroutine(FailConnect());
        }

        IEnumerator FailConnect()
        {
            yield return null;
            connecting = null;
            StopClient();
        }

        /// <summary>The host's connection leaves the server, the local client stops, then the server.</summary>
        public void StopHost()
        {
            if (NetworkServer.localConnection != null)
            {
                NetworkServer.Disconnect(NetworkServer.localConnection);
            }
            StopClient();
            StopServer();
        }

        public void StopClient()
        {
            if (!NetworkClient.active)
            {
                return;
            }
            NetworkClient.active = false;
            if (connecting != null)
            {
                StopCoroutine(connecting);
                connecting = null;
            }
            NetworkServer.Safe(() => OnClientDisconnect(NetworkClient.connection));
        }

        void StopServer()
        {
            if (NetworkServer.active)
            {
                NetworkServer.Safe(OnStopServer);
                NetworkServer.Shutdown();
                loadingScene = null;
            }
        }

        #endregion

        #region Scenes & players

        public virtual void ServerChangeScene(string newSceneName)
        {
            loadingScene = newSceneName;
            SceneManager.LoadScene(newSceneName);
        }

        void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (!NetworkServer.active || scene.name != loadingScene)
            {
                return;
            }
            loadingScene = null;
            NetworkServer.SpawnObjects(scene, () =>
            {
                if (hostStarting)
                {
                    hostStarting = false;
                    NetworkServer.Safe(() => OnServerConnect(NetworkServer.localConnection));
                }
            });
            foreach (NetworkConnection conn in NetworkServer.connections.Values.ToList())
            {
                NetworkServer.SceneSpawned(conn);
            }
            OnServerSceneChanged(scene.name);
        }

        /// <summary>A remote connection arrived: OnServerConnect, then its player unless it was refused.</summary>
        internal void ServerAccept(NetworkConnection conn)
        {
            NetworkServer.Safe(() => OnServerConnect(conn));
            if (NetworkServer.connections.ContainsValue(conn) && loadingScene == null)
            {
                NetworkServer.SceneSpawned(conn);
                NetworkServer.Safe(() => OnServerAddPlayer(conn));
            }
        }

        internal bool IsSceneActive(string sceneName) => SceneManager.GetActiveScene().name == sceneName;

        internal virtual void OnServerAddPlayer(NetworkConnection conn) =>
            NetworkServer.AddPlayerForConnection(conn, Instantiate(playerPrefab));

        #endregion

        #region Callbacks

        public virtual void OnServerConnect(NetworkConnection conn) { }
        internal virtual void OnServerDisconnect(NetworkConnection conn) { }
        internal virtual void OnClientDisconnect(NetworkConnection conn) { }
        internal virtual void OnStopServer() { }
        internal virtual void OnServerSceneChanged(string sceneName) { }

        #endregion
    }
}
