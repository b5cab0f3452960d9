/*
 * Runs hosting, joining and teardown of a Mirror room session over Steam networking, and decides
 * what happens after a client loses its connection. Host and Join both set a global Steam
 * encryption preference from the active language before starting, and Join also registers the
 * address with ReconnectManager. On a client disconnect, OnRoomClientDisconnect saves the fallback
 * host's Steam ID in ReconnectID and, unless another handler takes over, loads the Menu scene.
 * FinishLoadingMenu then shows a notice, reopens a public match, or rejoins the fallback host.
 * CleanUp resets the shared static state on the teardown paths.
 */
using Mirror;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LobbyManager : NetworkRoomManager
{
    /// <summary>
    /// Holds the first instance that wakes; FinishLoadingMenu is static and uses it to call Join.
    /// </summary>
    public static LobbyManager s_Singleton;

    /// <summary>
    /// When set, the next FinishLoadingMenu clears it and skips both the notice and any reconnect.
    /// </summary>
    public static bool DeliberateDisconnect;

    /// <summary>
    /// True only for simplified or traditional Chinese.
    /// </summary>
    static bool PreferUnencrypted => Localisation.ActiveLanguage == Localisation.Language.SChinese || Localisation.ActiveLanguage == Localisation.Language.TChinese;

    // This code is called when Awake

    #region Unity Callbacks
    
    public override void Awake()
    {
        base.Awake();

        // A later instance never replaces the one already stored.
        if (s_Singleton == null)
        {
            s_Singleton = this;
        }
    }
    #endregion

    #region Start & Stop

    public void Host()
    {
        if (PreferUnencrypted)
        {
            // Allow unencrypted connections and prefer them for Chinese languages
            Debug.Log("Preferring unencrypted.");
            // The setting has global scope, so it covers every connection made afterwards,
            // including rejoins that go through Join.
            SteamNetworkingUtils.SetConfigValue(ESteamNetworkingConfigValue.k_ESteamNetworkingConfig_Unencrypted, ESteamNetworkingConfigScope.k_ESteamNetworkingConfig_Global, System.IntPtr.Zero, ESteamNetworkingConfigDataType.k_ESteamNetworkingConfig_Ptr, new System.IntPtr(2));
        }
        else
        {
            Debug.Log("Preferring encrypted.");
            SteamNetworkingUtils.SetConfigValue(ESteamNetworkingConfigValue.k_ESteamNetworkingConfig_Unencrypted, ESteamNetworkingConfigScope.k_ESteamNetworkingConfig_Global, System.IntPtr.Zero, ESteamNetworkingConfigDataType.k_ESteamNetworkingConfig_Ptr, new System.IntPtr(1));
        }
        
        // Clears reconnect state left over from an earlier join before hosting.
        ReconnectManager.Reset();

        Debug.Log($"Starting as host. Transport: {transport}");
        StartHost();
    }

    public void Join(string ip)
    {
        if (PreferUnencrypted)
        {
            // Allow unencrypted connections and prefer them for Chinese languages
            Debug.Log("Preferring unencrypted.");
            SteamNetworkingUtils.SetConfigValue(ESteamNetworkingConfigValue.k_ESteamNetworkingConfig_Unencrypted, ESteamNetworkingConfigScope.k_ESteamNetworkingConfig_Global, System.IntPtr.Zero, ESteamNetworkingConfigDataType.k_ESteamNetworkingConfig_Ptr, new System.IntPtr(2));
        }
        else
        {
            Debug.Log("Preferring encrypted.");
            SteamNetworkingUtils.SetConfigValue(ESteamNetworkingConfigValue.k_ESteamNetworkingConfig_Unencrypted, ESteamNetworkingConfigScope.k_ESteamNetworkingConfig_Global, System.IntPtr.Zero, ESteamNetworkingConfigDataType.k_ESteamNetworkingConfig_Ptr, new System.IntPtr(1));
        }

        // The address is registered before StartClient, so reconnect handling already has it if
        // this connection drops.
        ReconnectManager.RegisterReconnectID(ip);
        // StartClient connects to networkAddress; on the fallback path this is a Steam ID written
        // as decimal text.
        networkAddress = ip;

        Debug.Log($"Starting as Client. Connecting to {ip}");
        StartClient();
    }

    // called on the server when a new client connects.
    public override void OnServerConnect(NetworkConnection conn)
    {
        // With maxConnections 4 and 4 players, a fifth connection is dropped and never reaches
        // OnRoomServerConnect.
        if (numPlayers >= maxConnections)
        {
            conn.Disconnect();
            return;
        }

        OnRoomServerConnect(conn);
    }

    // called on the server when a client disconnects
    public override void OnRoomServerDisconnect(NetworkConnection conn)
    {
        // Only the two round scenes wait for the player to reconnect; a disconnect in any other
        // scene gets no handling here.
        if (SceneManager.GetActiveScene().name == "ChainMode")
        {
            ChainRoundManager.Instance.InvokePlayerWaitReconnect(conn);
        }
        else if (SceneManager.GetActiveScene().name == "SyncMode")
        {
            SyncRoundManager.Instance.InvokePlayerWaitReconnect(conn);
        }
    }

    public override void OnRoomClientDisconnect(NetworkConnection conn)
    {
        // Lobby might no longer be valid - discard any failed tries
        SteamLobbyHandler.Instance.RegisterFailedConnect("");

        // Read now, while LobbyPlayerInfo still holds it; 0 means there is no fallback host.
        ReconnectID = LobbyPlayerInfo.FallbackID != CSteamID.Nil ? LobbyPlayerInfo.FallbackID.m_SteamID : 0;

        // Reasons not to reconnect
        if (PublicMatchFinder.RegisterJoinFail("Connection failed") || ReconnectManager.RequestReconnect())
        {
            return;
        }

        // Still in the menu means the join itself failed. No scene load follows, so
        // FinishLoadingMenu is not subscribed and the saved ReconnectID is left unused.
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            SteamLobbyHandler.CurrentCancelWaitBox?.Invoke();

            BoxManager.Instance.ShowInfoBox(Localisation.Active.UICouldNotConnectToGameserver, false);
            CleanUp();
            return;
        }
        if (EndingScreen.EndingRunning)
        {
            return;
        }

        // Subscribing before LoadScene ensures the handler sees the Menu load.
        SceneManager.sceneLoaded += FinishLoadingMenu;
        SceneManager.LoadScene("Menu");
    }


    /// <summary>
    /// Disconnects both host and client
    /// </summary>
    public static void DisconnectBoth()
    {
        // If the server is active, StopHost stops server and client together; otherwise only the
        // client is stopped. When neither is active, only the cleanup runs.
        CleanUp();

        if (NetworkServer.active)
        {
            NetworkManager.singleton.StopHost();
        }
        else if (NetworkClient.active)
        {
            NetworkManager.singleton.StopClient();
        }
    }

    public static void CleanUp()
    {
        Debug.Log("Cleaning up");

        SteamLobbyHandler.Instance?.LeaveSteamLobby();
        GlobalVars.Reset();
        LobbyPlayerInfo.Reset();
        ReconnectManager.Reset();
    }

    static ulong ReconnectID;

    static void FinishLoadingMenu(Scene scene, LoadSceneMode mode)
    {
        // Removed first so the handler runs only once, even when it returns early.
        SceneManager.sceneLoaded -= FinishLoadingMenu;

        if (DeliberateDisconnect)
        {
            DeliberateDisconnect = false;
            return;
        }


        // Reaching the menu with no fallback host, or kicked, shows a plain disconnect notice and
        // joins nothing.
        if (ReconnectID == 0 || KickInfo.Kicked)
        {
            BoxManager.Instance.ShowInfoBox(Localisation.Active.UIDisconnected, false);
            return;
        }

        // If the fallback ID is this player's own ID, there is no other host to join, so a public
        // match is requested instead.
        if (ReconnectID == SteamUser.GetSteamID().m_SteamID)
        {
            Debug.Log("I am the fallback ID - restarting.");

            // All the previous clients are gone and we were the last one.
            // Become public again..
            SteamLobbyHandler.Instance.RequestPublicMatch(true, Localisation.ActiveLanguage);
        }
        else
        {
            Debug.Log($"Fallback ID {ReconnectID} is available. Trying to reconnect..");
            s_Singleton.Join(ReconnectID.ToString());
        }

        // Reset for next time we disconnect
        ReconnectID = 0;
    }

    public override void OnRoomStopServer()
    {
        // Close the lobby in case we weren't already
        SteamLobbyHandler.Instance?.SetLobbyOpen(false);

        CleanUp();
    }
    #endregion
}
