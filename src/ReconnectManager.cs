/*
 * Coordinates reconnects after a dropped connection, keeping its state in statics so it survives
 * scene loads and replacement managers. On the server, a disconnected client is put in
 * ReconnectMap, the game is paused without visuals and a 45-second timer starts. When every
 * awaited player returns the game resumes; on timeout, the remaining players are dropped through
 * the active scene's round manager. On a client, RegisterReconnectID stores the server ID,
 * RegisterAsClient marks the connection, and RequestReconnect retries up to three times by
 * rejoining that ID. Graceful-exit flags let intentional disconnects skip all of this.
 */
using UnityEngine;
using Mirror;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using System.Linq;
using Steamworks;
using System;

public class ReconnectManager : MonoBehaviour
{
    public GameObject PlayerDisconnected;
    public GameObject CancelButton;
    public TextMeshProUGUI DisconnectText;
    public Timer WaitReconnectTimer;

    public static ReconnectManager Instance;

    /// <summary>
    /// Server ID that WaitThenReconnect joins, set by RegisterReconnectID.
    /// </summary>
    static string ReconnectID = string.Empty;
    enum ReconnectMode
    {
        None,
        ReconnectIDPreRegistered,
        Client,
        Server,
        ReconnectRequested
    }
    /// <summary>
    /// A client goes from None to ReconnectIDPreRegistered to Client, and to ReconnectRequested
    /// while retrying; the server only sets Server.
    /// </summary>
    static ReconnectMode Mode = ReconnectMode.None;

    /// <summary>
    /// Server-side count of disconnects per Steam ID. Only Reset clears it.
    /// </summary>
    static Dictionary<ulong, int> ReconnectCount = new Dictionary<ulong, int>();

    /// <summary>
    /// Players the server still awaits, keyed by Steam ID; WaitingForReconnect is true exactly when
    /// this is non-empty.
    /// </summary>
    static Dictionary<ulong, DGPlayer> ReconnectMap = new Dictionary<ulong, DGPlayer>();

    const int MAX_SERVER_RECONNECTS = 10;
    static int OwnReconnectCount = 0;
    const int MAX_CLIENT_RECONNECTS = 3;
    const int WAIT_TIMEOUT = 45;
    public static bool DisconnectPromptDisplayed => Instance.PlayerDisconnected.activeInHierarchy;

    /// <summary>
    /// Set by RequestReconnect and read in Awake, so a newly created manager continues a pending
    /// retry.
    /// </summary>
    static bool ReconnectingClient = false;

    static bool ServerDoNotReconnectFlag = false;
    static HashSet<ulong> ClientsDoNotReconnectFlags = new HashSet<ulong>();

    static bool WaitingForReconnect => ReconnectMap.Count > 0;

    private void Awake()
    {
        // A newer manager destroys the older object rather than itself, so the newest scene's UI
        // references are used.
        if (Instance != null && Instance != this)
        {
            Debug.Log("Destroying duplicate reconnect manager");
            Destroy(Instance.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
        Instance = this;

        // The flag is cleared after scheduling the join so the retry resumes only once.
        if (ReconnectingClient)
        {
            Debug.Log("Reconnect flag true");
            CancelButton.SetActive(true);
            PlayerDisconnected.SetActive(true);
            DisconnectText.text = Localisation.Active.TryReconnect(OwnReconnectCount);
            StartCoroutine(WaitThenReconnect());
            ReconnectingClient = false;
        }
    }

    void ReRender()
    {
    }


    // Called by round manager to talk to the server
    public static bool InformPlayerDisconnectFromServer(DGPlayer p)
    {
        // The server's own player disconnecting means the host is shutting down, so nothing is
        // awaited. Returns true only when the player was queued and the game paused.
        if (p == DGPlayer.LocalPlayer)
        {
            Debug.Log("Server shutting down, no reconnect management invoked.");
            return false;
        }
        else
        {
            if (ClientsDoNotReconnectFlags.Contains(p.SteamID.m_SteamID))
            {
                return false;
            }
            else
            {
                Debug.Log($"Player {p.Nick}, ID {p.SteamID.m_SteamID} has disconnected.");

                // The first disconnect stores 1 and each later one adds 1. Once the count has
                // reached 10, an eleventh disconnect gives up and returns false.
                if (ReconnectCount.TryGetValue(p.SteamID.m_SteamID, out int c))
                {
                    if (c >= MAX_SERVER_RECONNECTS)
                    {
                        Debug.Log("Maximum reconnects attempted. Giving up on this player. :-(");
                        return false;
                    }
                    else
                    {
                        ReconnectCount[p.SteamID.m_SteamID] = c + 1;
                    }
                }
                else
                {
                    ReconnectCount[p.SteamID.m_SteamID] = 1;
                }
            
                // An ID already being awaited is overwritten without growing the map.
                ReconnectMap[p.SteamID.m_SteamID] = p;

                Debug.Log($"Waiting for {ReconnectMap.Count} players to reconnect.");
                // The timeout callback is ReconnectTimeout, so the server gets a cancel button.
                // The text lists every player still missing.
                Instance.StartWaitForReconnect(Instance.ReconnectTimeout, GetCurrentDisconnectedPlayers());

                GamePause.Instance.PauseNoVisuals();
                return true;
            }
        }
    }

    // Called by servers whenever anyone reconnects. Checks whether the player is the one this server is waiting for to reconnect.
    public static bool ReconnectRequest(DGPlayer p, RoundManager rm)
    {
        if (WaitingForReconnect)
        {
            if (ReconnectMap.TryGetValue(p.SteamID.m_SteamID, out DGPlayer oldPlayer))
            {
                Debug.Log("Welcome back, " + oldPlayer.Nick + "! Trying to reintegrate you into the game..");
                rm.ReintegratePlayer(p, oldPlayer);
                // The name list is read before the Remove below, so it still includes the
                // returning player.
                rm.RpcWelcomeBack(oldPlayer.Nick, GetCurrentDisconnectedPlayers());

                ReconnectMap.Remove(p.SteamID.m_SteamID);

                // Pause is re-sent while others are still missing. Once the map is empty, Play
                // resumes with visuals, which also ends the wait prompt on clients.
                if (WaitingForReconnect)
                {
                    Debug.Log($"Waiting for {ReconnectMap.Count} players");
                    GamePause.Instance.PauseNoVisuals();
                }
                else
                {
                    Debug.Log($"{ReconnectMap.Count} players, resume");
                    GamePause.Instance.Play();
                }

                return true;
            }
            else
            {
                Debug.Log($"Player with ID {p.SteamID} reconnected, but is not known.");
            }
        }


        return false;
    }

    public static string GetCurrentDisconnectedPlayers()
    {
        // Joins nicknames with commas, so players X and Y give "X, Y"; an empty map gives an empty
        // string.
        return string.Join(", ", ReconnectMap.Values.Select(x => x.Nick));
    }

    public void StartWaitForReconnect(Action post, string playerString)
    {
        CancelButton.SetActive(post != null);
        PlayerDisconnected.SetActive(true);
        // The timer is activated before the text is set, because activating it also overwrites the
        // text.
        WaitReconnectTimer.Activate(WAIT_TIMEOUT, post, true);

        // Make sure we set the text initially only after activating the timer
        // since activating the Timer has the side effect of setting the text as well.
        SetDisconnectText(playerString);
    }

    public void EndWaitForReconnect()
    {
        if (PlayerDisconnected != null)
        {
            Debug.Log("EndWaitForReconnect");

            PlayerDisconnected.SetActive(false);
            WaitReconnectTimer.Deactivate();
            Invoke(nameof(ReRender), 0.1f);
        }
    }

    public void SetDisconnectText(string t)
    {
        DisconnectText.text = Localisation.Active.PlayersDisconnected(t);
    }

    private void ReconnectTimeout()
    {
        // Every player still awaited is reported as disconnected, then the map is cleared and play
        // resumes. Cancel reuses this to stop waiting early.
        foreach (var p in ReconnectMap.Values)
        {
            DisconnectPlayer(p);
        }

        ReconnectMap.Clear();
        GamePause.Instance.Play();
    }

    private static void DisconnectPlayer(DGPlayer p)
    {
        Debug.Log("Timed out: " + p.Nick);

        // In any other scene the player is dropped without informing a round manager.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "ChainMode")
            ChainRoundManager.Instance.InformPlayerDisconnect(p);
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SyncMode")
            SyncRoundManager.Instance.InformPlayerDisconnect(p);
    }

    ////// General

    public static void RegisterAsServer()
    {
        Mode = ReconnectMode.Server;
    }

    public static void RegisterAsClient()
    {
        // A client that reconnected after retrying closes the prompt and resets every counter, so
        // a later drop gets three fresh attempts.
        if (Mode == ReconnectMode.ReconnectRequested)
        {
            Instance.EndWaitForReconnect();
            Reset();
        }

        Mode = ReconnectMode.Client;
    }

    ////// Clients

    public static void RegisterReconnectID(string ServerID)
    {
        // During a retry the stored ID is kept, so the rejoin targets the same server.
        if (Mode == ReconnectMode.ReconnectRequested)
        {
            return;
        }

        Debug.Log("Registered reconnect id " + ServerID);

        Mode = ReconnectMode.ReconnectIDPreRegistered;
        ReconnectID = ServerID;
    }

    public static bool RequestReconnect()
    {
        if (!ServerDoNotReconnectFlag)
        {
            // Retries only as a connected client or mid-retry, and at most three times. With the
            // count at 3, a fourth call falls through and gives up.
            if ((Mode == ReconnectMode.Client || Mode == ReconnectMode.ReconnectRequested)
                  && OwnReconnectCount < MAX_CLIENT_RECONNECTS)
            {
                ReconnectingClient = true;

                Mode = ReconnectMode.ReconnectRequested;

                OwnReconnectCount += 1;
                Debug.Log($"Trying to reconnect to {ReconnectID} - Attempt {OwnReconnectCount}");
                Instance.DisconnectText.text = Localisation.Active.TryReconnect(OwnReconnectCount);
                // Outside Menu the join is not started here. It waits for the Awake of a newly
                // created manager, which checks ReconnectingClient.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Menu")
				{
                    Instance.StartCoroutine(Instance.WaitThenReconnect());
                }
				return true;
            }
        }
        else
        {
            // After a graceful server shutdown, the client shows a disconnect message and cleans
            // up the lobby instead of retrying.
            BoxManager.Instance.ShowInfoBox(Localisation.Active.UIDisconnected, false);
            LobbyManager.CleanUp();
        }
        // Reached whenever the client gives up: the graceful flag is cleared for the next session
        // and the prompt closes.
        ServerDoNotReconnectFlag = false;
        Instance.EndWaitForReconnect();
        return false;
    }

    public void Cancel()
    {
        Debug.Log("ReconnectManager Cancel Received");
        // Stops a pending WaitThenReconnect before disconnecting.
        StopAllCoroutines();
        if (Mode == ReconnectMode.ReconnectRequested)
        {
            Debug.Log("Cancel Client");
            LobbyManager.DisconnectBoth();
        }
        
        // On the server, cancelling drops all awaited players at once, as a timeout would.
        if (WaitingForReconnect)
        {
            Debug.Log("Cancel Server");
            ReconnectTimeout();
        }
    }

    ///////// Graceful exit

    public static void RevokeServerGracefulShutdown()
    {
        ServerDoNotReconnectFlag = false;
    }

    public static void PrepareServerGracefulShutdown()
    {
        // Makes the next RequestReconnect in this process give up instead of retrying.
        ServerDoNotReconnectFlag = true;
    }


    public static void RevokeClientGracefulDisconnect(ulong id)
    {
        ClientsDoNotReconnectFlags.Remove(id);
    }
    public static void PrepareClientGracefulDisconnect(ulong id)
    {
        // Marks a client as leaving on purpose, so InformPlayerDisconnectFromServer won't wait for
        // that ID.
        ClientsDoNotReconnectFlags.Add(id);
    }


    /////// Impl

    IEnumerator WaitThenReconnect()
    {
        // Both waits are in real time, so the join still happens once timeScale is 0.
        yield return new WaitForSecondsRealtime(0.5f);
        ReRender();
        yield return new WaitForSecondsRealtime(1);
        ReRender();
        LobbyManager.s_Singleton.Join(ReconnectID);
    }

    /// <summary>
    /// Clears every counter and flag, so reconnect limits start over for the next game.
    /// </summary>
    public static void Reset()
    {
        Debug.Log("ReconnectManager reset; no game is running.");
        Mode = ReconnectMode.None;
        ReconnectCount = new Dictionary<ulong, int>();
        OwnReconnectCount = 0;
        ReconnectMap = new Dictionary<ulong, DGPlayer>();
        ReconnectingClient = false;
        ServerDoNotReconnectFlag = false;
        ClientsDoNotReconnectFlags.Clear();

        if (Instance != null)
        {
            Instance.EndWaitForReconnect();
        }
    }
}
