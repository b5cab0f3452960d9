/*
 * Networked player base shared by the game modes: it holds lobby identity and score, relays word
 * choices from the client to the RoundManager on the server, and receives connection and reconnect
 * updates from the server. Subclasses supply the RoundManager, set LocalPlayer and may override
 * SetPleaseWait.
 */
using UnityEngine;
using Mirror;
using System.Linq;
using static GlobalVars;
using Steamworks;

public abstract class DGPlayer : NetworkBehaviour
{
    #region Lobby-defined / round persistent properties

    public PlayerColor Color;
    public PlayerType Avatar;
    public string Nick;
    public CSteamID SteamID;
    #endregion

    #region round relevant properties

    public int Score;

    #endregion

    public static DGPlayer LocalPlayer { get; protected set; }

    [Command]
    protected void CmdSendStartInfo(ulong id)
    {
        SteamID = new CSteamID(id);
        // A reconnect claim is handled by ReconnectManager; otherwise the Steam ID must be in the
        // lobby list, or the connection is dropped without registering.
        if (!ReconnectManager.ReconnectRequest(this,RoundManager))
        {
            if (LobbyPlayerInfo.Players.Contains(SteamID))
            {
                LobbyPlayerInfo Player = LobbyPlayerInfo.Players[SteamID];
                Color = Player.Color;
                Avatar = Player.Avatar;
                Nick = Player.Name;
                RoundManager.RegisterPlayer(this);
                return;
            }
            Debug.Log("Disconnecting unknown player.");
            connectionToClient.Disconnect();
        }
    }

    public abstract RoundManager RoundManager { get; }

    [ClientRpc]
    public void RpcSetPlayerConnected(PlayerColor color, PlayerType type, string nick) 
    {
        RoundManager.WaitConnectScreen.SetNextAvatar(GetTonedColor(color, ColorTone.Normal), type);
        Color = color;
        Avatar = type;
        Nick = nick;
    }

    [Command]
    public void CmdSendWordChoice(byte idx)
    {
        RoundManager.ReceiveWordChoice(this, idx);
    }

    [Command]
    protected void CmdSendOwnWord(string s)
    {
        RoundManager.ReceiveWordChoice(this, s);
    }

    public virtual void SetPleaseWait(bool v)
    {

    }


    [TargetRpc]
    public void TargetSetWaitDisconnect(NetworkConnection conn, string disconnectedPlayers)
    {
        ReconnectManager.Instance.StartWaitForReconnect(null, disconnectedPlayers);
    }

    public abstract void SetButtonExited();
}
