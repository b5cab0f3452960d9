/*
 * Runs one player's seat in a Mirror room lobby over Steam. When a client joins, it reports its
 * Steam ID and name, and the server gives it an unused avatar and colour, then re-broadcasts every
 * player's info to all clients. All instances share static state: the Players map, the taken
 * avatar and colour sets, the fallback ID and the launching flag. Reset clears that state for a
 * new session. Ready toggles go from client to CmdReady to RpcSetReady. Once every player is ready
 * and enough are present, the server closes the lobby and runs a five-second countdown before
 * flagging the room manager. Destruction frees the player's avatar and colour and hands the
 * fallback role on if needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mirror;
using Mirror.FizzySteam;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LobbyPlayerInfo : NetworkRoomPlayer
{
    public GameObject[] PlayerReadyImages;
    public TextMeshProUGUI[] NameLabels;
    public Image[] PlayerAvatars;
    /// <summary>
    /// Indexed by LobbyPlayerListSize cast to int; SetAppearance activates only the entry matching
    /// the grid size.
    /// </summary>
    public GameObject[] Representations;
    public GameObject[] ColorButton;
    public GameObject[] Crowns;
    public GameObject[] KickButtons;

    /// <summary>
    /// Set by the first RpcSetInfo. Info is re-broadcast on every join, so later calls on this
    /// object become no-ops.
    /// </summary>
    private bool initialised = false;

    public string Name { get; set; }
    public GlobalVars.PlayerType Avatar { get; set; }
    public CSteamID SteamID { get; set; }
    public GlobalVars.PlayerColor Color { get; set; }
    public bool Ready;

    /// <summary>
    /// Maps Steam ID to player in both directions, on the server and on each client; CmdReady reads
    /// its entries and OnDestroy removes them.
    /// </summary>
    public static BidirectionalDictionary<CSteamID, LobbyPlayerInfo> Players =
        new BidirectionalDictionary<CSteamID, LobbyPlayerInfo>();

    /// <summary>
    /// Server-side record of avatars in use. CmdJoined skips these when choosing, and OnDestroy
    /// releases this player's entry.
    /// </summary>
    static HashSet<GlobalVars.PlayerType> TakenAvatars = new HashSet<GlobalVars.PlayerType>();
    /// <summary>
    /// Colours in use, consulted by CmdJoined and CmdRequestNextColor and released in OnDestroy.
    /// </summary>
    static HashSet<GlobalVars.PlayerColor> TakenColors = new HashSet<GlobalVars.PlayerColor>();

    public static bool IsLaunching = false;
    /// <summary>
    /// Steam ID of the first joiner who is not the host in a non-private match. It is pushed to
    /// clients and cleared to zero on launch and on kick.
    /// </summary>
    public static CSteamID FallbackID = CSteamID.Nil;
    public static LobbyPlayerInfo LocalLobbyPlayer;

    /// <summary>
    /// Static fields outlive any single lobby, so this must run before a new session reuses them.
    /// </summary>
    public static void Reset()
    {
        Players = new BidirectionalDictionary<CSteamID, LobbyPlayerInfo>();
        TakenAvatars = new HashSet<GlobalVars.PlayerType>();
        TakenColors = new HashSet<GlobalVars.PlayerColor>();
        IsLaunching = false;
        FallbackID = CSteamID.Nil;
    }

    /// <summary>
    /// On the host, this runs for every player object. Remote players' objects show kick buttons,
    /// and only the host's own object starts lobby polling.
    /// </summary>
    public override void OnStartServer()
    {
        NetworkManager.singleton.maxConnections = 16;
        if (!isLocalPlayer)
        {
            SetKickButtons(true);
            return;
        }

        StartCoroutine(PollPingLobby());
        Debug.Log("Starting Lobby Poll");

        // After a second round with no Steam lobby, a new one is requested silently, and
        // OnLobbyRecreated sends every other player its ID.
        if (EndingScreen.SecondRound)
        {
            EndingScreen.SecondRound = false;

            if (SteamLobbyHandler.Instance.CurrentLobby == CSteamID.Nil)
            {
                SteamLobbyHandler.Instance.RequestSilentCallbackLobby(OnLobbyRecreated);
            }
        }
    }
    private void OnLobbyRecreated()
    {
        foreach (var player in Players.SecondTypes)
        {
            if (player == this) continue;
            TargetJoinLobby(player.connectionToClient, SteamLobbyHandler.Instance.CurrentLobby.m_SteamID);
        }
    }

    public override void OnStartClient()
    {
        PublicMatchFinder.RegisterNoLongerNeeded("Successfully connected");

        if (SteamLobbyHandler.CurrentCancelWaitBox != null)
        {
            SteamLobbyHandler.CurrentCancelWaitBox();
            SteamLobbyHandler.CurrentCancelWaitBox = null;
        }

        foreach (var button in ColorButton)
        {
            button.SetActive(isLocalPlayer);
        }

        // Only the owning client wires the ready buttons and reports its identity; the custom word
        // selector is shown only on the host.
        if (isLocalPlayer)
        {
            LocalLobbyPlayer = this;
            EndingScreen.EndingRunning = false;
            Lobby.Instance.ReadyButton.onClick.AddListener(OnReadyClicked);
            Lobby.Instance.UnreadyButton.onClick.AddListener(OnReadyClicked);

            Lobby.Instance.CustomWordSelector.gameObject.SetActive(isServer);

            CSteamID steamID = SteamUser.GetSteamID();
            CmdJoined(steamID.m_SteamID, SteamFriends.GetFriendPersonaName(steamID));
            LobbyChat.Instance.MyPlayer = this;

            SteamLobbyHandler.Instance.ResetFailedConnects();

            // A client outside any Steam lobby asks the server for its lobby ID; CmdRequestLobby
            // does nothing if the server has none either.
            if (SteamLobbyHandler.Instance.CurrentLobby == CSteamID.Nil)
            {
                CmdRequestLobby(netIdentity);
            }
        }
    }

    public void SetCrown(bool active)
    {
        foreach (var c in Crowns)
        {
            c.SetActive(active);
        }
    }

    [Command]
    void CmdJoined(ulong steamID, string nick)
    {
        // Remote Steam connections report the peer's Steam ID as their address.
        ulong connectionSteamID;
        // When the address parses to a non-zero number, it replaces the ID the client sent;
        // otherwise the client's value is kept.
        if (connectionToClient != null && ulong.TryParse(connectionToClient.address, out connectionSteamID) && connectionSteamID != 0)
        {
            steamID = connectionSteamID;
        }

        SteamID = new CSteamID(steamID);
        Name = nick.Truncate(12);

        // The random pick draws only from avatars and colours not yet taken, with Avatar1 and Blue
        // passed as the default argument.
        Avatar = GlobalVars.Avatars.Where(x => !TakenAvatars.Contains(x)).RandomEnumerableStruct(GlobalVars.PlayerType.Avatar1);
        Color = GlobalVars.PlayerColors.Where(x => !TakenColors.Contains(x)).RandomEnumerableStruct(GlobalVars.PlayerColor.Blue);
        TakenAvatars.Add(Avatar);
        TakenColors.Add(Color);
        // Indexing by Steam ID replaces any earlier entry for the same ID.
        Players[SteamID] = this;

        if (FallbackID == CSteamID.Nil && SteamUser.GetSteamID() != SteamID && !SteamLobbyHandler.Instance.PrivateMatch)
        {
            FallbackID = SteamID;
            RpcSetFallback(FallbackID.m_SteamID);
        }

        // Each join re-sends every player's info. Clients already initialised ignore repeats, so
        // only the newcomer applies them, along with its own entry on every client.
        foreach (LobbyPlayerInfo player in Players.SecondTypes)
        {
            if (player == null) continue;
            player.RpcSetCustomWord("");
            player.RpcSetInfo(player.Name, player.Color, player.Avatar, player.Ready, player.SteamID.m_SteamID, Localisation.ActiveLanguage);
        }

        // The custom word label is a single shared Lobby field, so sending the RPC through the
        // first listed player updates it on every client.
        if (WordLoader.CustomWords.HasValue)
        {
            Players.SecondTypes.ElementAt(0).RpcSetCustomWord(WordLoader.CustomWords.Value.name.Truncate(35));
        }
        else
        {
            Players.SecondTypes.ElementAt(0).RpcSetCustomWord("");
        }

        Lobby.Instance.BrushOptions.VoteBox.SetAllowVote();
        Lobby.Instance.BrushOptions.RecalculateSettings();
    }

    [Command]
    void CmdRequestLobby(NetworkIdentity origin)
    {
        if (SteamLobbyHandler.Instance.CurrentLobby != CSteamID.Nil)
        {
            TargetJoinLobby(origin.connectionToClient, SteamLobbyHandler.Instance.CurrentLobby.m_SteamID);
        }
    }

    [TargetRpc]
    void TargetJoinLobby(NetworkConnection conn, ulong id)
    {
        SteamLobbyHandler.Instance.SilentLobbyJoin(id);
    }

    [ClientRpc]
    void RpcSetFallback(ulong id)
    {
        FallbackID = new CSteamID(id);
    }

    [ClientRpc]
    void RpcSetInfo(string name, GlobalVars.PlayerColor color, GlobalVars.PlayerType avatar, bool ready, ulong id, Localisation.Language lobbyLang)
    {
        if (initialised) return;
        initialised = true;
        
        // The join message appears only if this object already held a Name before the call, as on
        // the server where CmdJoined set it.
        if (!string.IsNullOrEmpty(this.Name))
        {
            LobbyChat.Instance.ReceiveChat(Localisation.Active.UIJoinedLobby(name));
        }

        SteamID = new CSteamID(id);
        Name = name;
        Avatar = avatar;
        Color = color;
        Ready = ready;
        Players[SteamID] = this;
        SetVisualInfo();
        LobbyPlayerList.Instance.AddPlayer(this);
        // Shows the current ready state without the pop-in animation.
        UpdateReady(false);
        LanguageImage.Instance.Set(lobbyLang);
    }

    private void SetVisualInfo()
    {
        foreach (TextMeshProUGUI label in NameLabels)
        {
            label.text = Name;
            label.color = GlobalVars.GetTonedColor(Color, GlobalVars.ColorTone.Normal);
        }
        foreach (Image img in ColorButton.Select(x => x.GetComponent<Image>()))
        {
            img.color = GlobalVars.GetTonedColor(Color, GlobalVars.ColorTone.Normal);
        }
        foreach (Image img in PlayerAvatars)
        {
            img.color = GlobalVars.GetTonedColor(Color, GlobalVars.ColorTone.Normal);
            img.sprite = Bootstrap.AvatarDictionary[Avatar];
        }
    }

    [ClientRpc]
    public void RpcSetCustomWord(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            Lobby.Instance.CustomWordList.text = string.Empty;
            return;
        }
        Lobby.Instance.CustomWordList.text = $"{Localisation.Active.UIDictionary[TranslateText.TranslateKey.CustomWords]} {name.Truncate(35)}";
    }

    private void UpdateReady(bool animate)
    {
        foreach(GameObject readyImage in PlayerReadyImages)
        {
            bool active = readyImage.activeInHierarchy;
            readyImage.SetActive(Ready);
            // Animation plays only when an image goes from hidden to visible during an animated
            // ready change.
            if ((!active && readyImage.activeInHierarchy) && animate && Ready) readyImage.GetComponent<ScaleAppear>().Animate();
        }
        // The Unity null check skips the button swap once the lobby UI is gone.
        if(isLocalPlayer && Lobby.Instance.ReadyButton)
        {
            Lobby.Instance.ReadyButton.gameObject.SetActive(!Ready);
            Lobby.Instance.UnreadyButton.gameObject.SetActive(Ready);
        }
    }

    [Command]
    void CmdReady(bool ready)
    {
        Ready = ready;

        RpcSetReady(Ready);

        // Null entries are skipped, so only live players must be ready. For example, with three
        // players all ready and MIN_PLAYERS met, the launch branch runs.
        if(Players.FirstTypes.Select(x => Players[x]).Where(x => x != null).All(x => x.Ready))
        {
            if (Players.Count >= GlobalVars.MIN_PLAYERS || Lobby.LowPlayerStartAllowed)
            {
                // Capping connections at the current player count stops anyone new from joining
                // during the countdown.
                NetworkManager.singleton.maxConnections = NetworkManager.singleton.numPlayers;

                SteamLobbyHandler.Instance.SetLobbyOpen(false);
                Lobby.Instance.LockLobbyButton.LobbyLockButton.enabled = false;
                // The countdown runs on the Lobby object, so the StopAllCoroutines below cancels
                // it when anyone unreadies.
                Lobby.Instance.StartCoroutine(CountDown());
                return;
            }
        }

        NetworkManager.singleton.maxConnections = 16;

        // Reopens the lobby only if the lock button says it is open.
        SteamLobbyHandler.Instance.SetLobbyOpen(Lobby.Instance.LockLobbyButton.LobbyOpen);

        Lobby.Instance.LockLobbyButton.LobbyLockButton.enabled = true;
        IsLaunching = false;
        Lobby.Instance.StopAllCoroutines();
    }

    [ClientRpc]
    void RpcSetReady(bool ready)
    {
        Ready = ready;
        UpdateReady(true);
    }

    [Command]
    public void CmdChat(string content)
    {
        // The content is filtered with the sender's Steam ID before being broadcast to every
        // client.
        RpcReceiveChat(SteamChinaFilter.FilterChat(this.SteamID, content));
    }

    [ClientRpc]
    void RpcReceiveChat(string content)
    {
        LobbyChat.Instance.ReceiveChat(Name, content);
    }

    public void SetAppearance(LobbyPlayerList.LobbyPlayerListSize gridSize)
    {
        for (int i = 0; i < Representations.Length; i++)
        {
            Representations[i].SetActive(i == (int)gridSize);
        }
    }

    public void ShowProfile()
    {
        if (SteamID != CSteamID.Nil)
        {
            SteamFriends.ActivateGameOverlayToUser("steamid", SteamID);
        }
    }

    /// <summary>
    /// The kick runs only when the prompt invokes the callback stored in Lobby.KickConnection.
    /// </summary>
    public void Kick()
    {
        Lobby.Instance.KickPrompt.SetActive(true);
        Lobby.KickConnection = ExecuteKick;
    }

    private void ExecuteKick()
    {
        // The lobby key goes to the kicked client, and the disconnect waits half a second so the
        // TargetRpc can be sent first.
        TargetKicked(connectionToClient, SteamMatchmaking.GetLobbyData(SteamLobbyHandler.Instance.CurrentLobby, "lobbyKey"));
        Invoke(nameof(ExecuteDisconnect), 0.5f);
    }

    private void ExecuteDisconnect()
    {
        connectionToClient.Disconnect();
    }

    [TargetRpc]
    void TargetKicked(NetworkConnection conn, string lobbyKey)
    {
        // The kicked client records the lobby key as a failed connect and drops its fallback ID.
        SteamLobbyHandler.Instance.RegisterFailedConnect(lobbyKey);
        FallbackID = CSteamID.Nil;
        KickInfo.Kicked = true;
        Debug.Log("Kicked!");
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
        TakenColors.Remove(Color);
        TakenAvatars.Remove(Avatar);
        LobbyPlayerList.Instance.RemovePlayer(this);

        // During launch, the player stays in Players and in the brush options.
        if (!LobbyPlayerInfo.IsLaunching)
        {
            Players.Remove(this);
            Lobby.Instance.BrushOptions.RemovePlayer(SteamID);
        }

        if (LobbyChat.Instance.gameObject.activeSelf && !string.IsNullOrEmpty(Name))
        {
            LobbyChat.Instance.ReceiveChat(Localisation.Active.UILeftLobby(Name));
        }

        if (isLocalPlayer)
        {
            SteamLobbyHandler.Instance.LeaveSteamLobby();
        }

        // If the fallback leaves, the server picks the first remaining connected player who is
        // neither this one nor the host, or Nil if none, and broadcasts it.
        if (isServer && LobbyPlayerInfo.FallbackID == this.SteamID && !SteamLobbyHandler.Instance.PrivateMatch)
        {
            LobbyPlayerInfo match = Players.SecondTypes.Where(x => x != null && x.connectionToClient != null).Where(x => x.SteamID != CSteamID.Nil && x.SteamID != this.SteamID && x.SteamID != SteamUser.GetSteamID()).FirstOrDefault();
            LobbyPlayerInfo.FallbackID = match != null ? match.SteamID : CSteamID.Nil;
            RpcSetFallback(LobbyPlayerInfo.FallbackID.m_SteamID);
        }
    }

    private IEnumerator CountDown()
    {
        // Announces 5, 4, 3, 2, 1, one second apart, before launching.
        for (byte i = 5; i > 0; i--)
        {
            RpcGetCountdown(i);
            yield return new WaitForSeconds(1);
        }

        LobbyPlayerInfo.IsLaunching = true;
        SteamLobbyHandler.Instance.SetLobbyLaunched();
        // Zero is the raw value of CSteamID.Nil, so this clears the fallback on every client.
        RpcSetFallback(0);

        Debug.Log("Let's go.");
        LobbyManager.s_Singleton.allPlayersReady = true;
    }

    private void SetKickButtons(bool val)
    {
        foreach (var b in KickButtons)
        {
            b.SetActive(val);
        }
    }

    [ClientRpc]
    void RpcGetCountdown(byte s)
    {
        LobbyChat.Instance.ReceiveChat(string.Format(Localisation.Active.UIGameStartingIn, s));
    }

    public void OnReadyClicked()
    {
        // The local flag flips before the command; the server echoes it back through RpcSetReady.
        Ready = !Ready;
        CmdReady(Ready);
    }

    public void OnColorButtonClicked()
    {
        CmdRequestNextColor();
    }

    [Command]
    void CmdRequestNextColor()
    {
        // The own colour is free to this search, so a full palette comes back round to it.
        TakenColors.Remove(Color);
        int index = (GlobalVars.PlayerColors.IndexOf(Color) + 1) % GlobalVars.PlayerColors.Count;
        while (TakenColors.Contains(GlobalVars.PlayerColors[index]))
        {
            index = (index + 1) % GlobalVars.PlayerColors.Count;
        }
        Color = GlobalVars.PlayerColors[index];
        TakenColors.Add(Color);
        RpcSetColor(Color);
    }

    [ClientRpc]
    void RpcSetColor(GlobalVars.PlayerColor c)
    {
        Color = c;
        SetVisualInfo();
    }

    /// <summary>
    /// Polls the Steam lobby every five seconds until OnDestroy stops this object's coroutines.
    /// </summary>
    private IEnumerator PollPingLobby()
    {
        while (true)
        {
            SteamLobbyHandler.Instance.PollLobby();
            yield return new WaitForSeconds(5f);
        }
    }
}
