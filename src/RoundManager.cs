/*
 * Base for a networked round controller built on Mirror. Subclasses supply player registration,
 * word choices, reconnect messages and game start, while this class runs the Escape exit prompt
 * and the lobby bookkeeping. Before a leave prompt opens, the local side announces a graceful
 * disconnect: a client sends a command to the server, and the host sends an RPC to clients.
 * ReconnectManager records or revokes that announcement.
 */
using Mirror;
using System;
using System.Linq;
using TMPro;
using UnityEngine;

public abstract class RoundManager : NetworkBehaviour
{
    [field: SerializeField]
    public WaitConnectScreen WaitConnectScreen { get; protected set; }
    public EndingScreen EndingScreen;
    /// <summary>
    /// Holds the close action that BoxManager returns for the open exit prompt. Null means no
    /// prompt is showing, and Update uses this to toggle.
    /// </summary>
    private Action CancelExitPrompt;
    protected abstract int CurrentRegisteredPlayers { get; }

    public abstract void RegisterPlayer(DGPlayer p);
    /// <summary>
    /// Copies the old player's colour, avatar, nick and score before the subclass hook runs, so the
    /// hook sees the copied values.
    /// </summary>
    public void ReintegratePlayer(DGPlayer newPlayer, DGPlayer oldPlayer)
    {
        newPlayer.Color = oldPlayer.Color;
        newPlayer.Avatar = oldPlayer.Avatar;
        newPlayer.Nick = oldPlayer.Nick;
        newPlayer.Score = oldPlayer.Score;

        OnReintegratePlayer(newPlayer, oldPlayer);
    }
    public abstract void OnReintegratePlayer(DGPlayer newPlayer, DGPlayer oldPlayer);
    public abstract void ReceiveWordChoice(DGPlayer dGPlayer, byte idx);
    public abstract void ReceiveWordChoice(DGPlayer dGPlayer, string s);

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // A second Escape while the prompt is open revokes the announcement first, then closes
            // the box and clears the handle so the next press opens a new prompt.
            if(CancelExitPrompt != null)
            {
                PrepareForDisconnect(false);
                CancelExitPrompt();
                CancelExitPrompt = null;
            }
            else
            {
                // The disconnect is announced as graceful before the prompt shows, so choosing
                // Leave needs no further message. The cancel callbacks revoke it and clear the
                // handle.
                PrepareForDisconnect(true);
                if(isServer)
                {
                    CancelExitPrompt = BoxManager.Instance.ShowLeaveBox(
                        Localisation.Active.ReallyQuit,
                        EndingScreen.Leave,
                        () => { PrepareForDisconnect(false); CancelExitPrompt = null; },
                        ReturnToLobby);
                }
                else
                {
                    CancelExitPrompt = BoxManager.Instance.ShowPromptBox(Localisation.Active.ReallyQuit, EndingScreen.Leave, () => { PrepareForDisconnect(prepare: false); CancelExitPrompt = null; });
                }
            }
        }
    }

    private void PrepareForDisconnect(bool prepare)
    {
        if(isServer)
        {
            RpcAnnounceServerDisconnect(prepare);
        }
        else
        {
            CmdAnnounceDisconnect(DGPlayer.LocalPlayer.SteamID.m_SteamID, prepare);
        }
    }

    /// <summary>
    /// No authority is required, so any client may call this, and the id comes from the caller's
    /// argument rather than from the connection.
    /// </summary>
    [Command(requiresAuthority = false)]
    private void CmdAnnounceDisconnect(ulong id, bool prepare)
    {
        Debug.Log($"Client {id} announced disconnect: {prepare}");
        if(prepare)
        {
            ReconnectManager.PrepareClientGracefulDisconnect(id);
        }
        else
        {
            ReconnectManager.RevokeClientGracefulDisconnect(id);
        }
    }

    [ClientRpc]
    private void RpcAnnounceServerDisconnect(bool prepare)
    {
        Debug.Log($"Server announced disconnect: {prepare}");
        if(prepare)
        {
            ReconnectManager.PrepareServerGracefulShutdown();
        }
        else
        {
            ReconnectManager.RevokeServerGracefulShutdown();
        }
    }

    protected void RemoveLobbyPlayer(LobbyPlayerInfo lp)
    {
        if(lp is not null)
        {
            LobbyPlayerInfo.Players.Remove(lp);
        }


        // When too few lobby players remain and there is no low-player override, clients are
        // flagged by RPC and this side returns to the lobby. InitGame is then skipped.
        if (LobbyPlayerInfo.Players.Count < GlobalVars.MIN_PLAYERS && !Lobby.LowPlayerStartAllowed)
        {
            Debug.Log("Not enough players. Shutting down.");
            RpcNotEnoughPlayers();
            EndingScreen.ReturnLobby();
            return;
        }

        // Starts the game once the registered count matches the number of lobby players that still
        // have a client connection.
        if (CurrentRegisteredPlayers == LobbyPlayerInfo.Players.SecondTypes.Where(x => x.connectionToClient != null).Count())
        {
            InitGame();
        }
    }

    private void ReturnToLobby()
    {
        PrepareForDisconnect(prepare: false);
        EndingScreen.ReturnLobby();
    }

    [ClientRpc]
    protected void RpcDisconnected(string nick, ulong id)
    {
        OnRpcDisconnected(nick, id);
    }
    protected abstract void OnRpcDisconnected(string nick, ulong id);

    [ClientRpc]
    public void RpcWelcomeBack(string nick, string remainingPlayers)
    {
        ReconnectManager.Instance.SetDisconnectText(remainingPlayers);
        OnRpcReconnected(nick);
    }
    protected abstract void OnRpcReconnected(string nick);

    [ClientRpc]
    protected void RpcNotEnoughPlayers()
    {
        Lobby.ReturnNotEnoughPlayers = true;
    }

    [ClientRpc]
    protected void RpcSetPlayerInfo(ulong[] ids, string[] nicks, GlobalVars.PlayerColor[] colors)
    {
        // nicks and colors are indexed in step with ids and must be at least as long.
        for(int i = 0; i < ids.Length; i++)
        {
            IngamePlayerList.CurrentList.AddPlayer(ids[i], nicks[i], colors[i]);
        }
    }

    protected abstract void InitGame();
}
