using System;
using System.Collections.Generic;
using System.Linq;
using Mirror;
using Steamworks;
using UnityEngine;

/// <summary>
/// The game's side of Steam's lobbies: lobby counts per language, the public lobby list, making
/// public and private lobbies to host, joining a lobby's owner, and the host's lobby data. Lives in
/// the menu scene and survives scene loads.
/// </summary>
public class SteamLobbyHandler : MonoBehaviour
{
    public static SteamLobbyHandler Instance;

    /// <summary>
    /// Closes the wait box shown while a lobby is made or joined. The lobby scene and a failed join
    /// call it.
    /// </summary>
    public static Action CurrentCancelWaitBox;

    public CSteamID CurrentLobby { get; private set; }
    public bool PrivateMatch { get; private set; }

    /// <summary>
    /// Most lobbies a search returns; the lobby counts show this number as "30+".
    /// </summary>
    public const int MAX_RESULTS = 30;

    /// <summary>
    /// Lobby data keys. "lobbyKey" names the host's game and stays the same when the lobby is
    /// made anew for another round, so a kicked player does not find that game again.
    /// </summary>
    private const string KEY = "lobbyKey", NAME = "name", LANGUAGE = "language", OPEN = "open", WORDLIST = "wordlist", PLAYERS = "players";

    /// <summary>
    /// Keys of games this player could not join or was kicked from; left out of the lobby list.
    /// </summary>
    private readonly HashSet<string> failedConnects = new HashSet<string>();

    private CallResult<LobbyCreated_t> lobbyCreated;
    private CallResult<LobbyEnter_t> lobbyEntered;
    private CallResult<LobbyMatchList_t> lobbyCount;
    private CallResult<LobbyMatchList_t> lobbyList;
    private Callback<GameLobbyJoinRequested_t> joinRequested;

    private Localisation.Language lobbyLanguage;
    private Localisation.Language listLanguage;
    private string lobbyKey;
    private Action afterLobbyCreated;
    private bool silentJoin;

    #region Unity Callbacks

    private void Awake()
    {
        // A menu loaded again brings its own copy, which goes.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);

        // The region is known once Steam is up.
        if (SteamManager.Initialized)
        {
            GlobalVars.IsSteamChina = SteamUtils.IsSteamChinaLauncher();
            DeactivateSteamChina.CheckObjects();
        }

        lobbyCreated = CallResult<LobbyCreated_t>.Create(OnLobbyCreated);
        lobbyEntered = CallResult<LobbyEnter_t>.Create(OnLobbyEntered);
        lobbyCount = CallResult<LobbyMatchList_t>.Create((result, ioFailure) => LobbyCountDisplayManager.ReceiveLobbyCount(ioFailure ? 0 : (int)result.m_nLobbiesMatching));
        lobbyList = CallResult<LobbyMatchList_t>.Create(OnLobbyList);
        joinRequested = Callback<GameLobbyJoinRequested_t>.Create(OnJoinRequested);
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
            joinRequested.Dispose();
        }
    }

    #endregion

    #region Finding Lobbies

    /// <summary>
    /// Counts the open public lobbies of a language, up to MAX_RESULTS; the count goes to
    /// LobbyCountDisplayManager.
    /// </summary>
    public void LookForLobby(byte language)
    {
        AddSearchFilters((Localisation.Language)language);
        lobbyCount.Set(SteamMatchmaking.RequestLobbyList());
    }

    /// <summary>
    /// Hosting makes a public lobby of the language and starts the host; otherwise the open
    /// public lobbies of the language are shown in the lobby list.
    /// </summary>
    public void RequestPublicMatch(bool host, Localisation.Language language)
    {
        if (host)
        {
            HostNewLobby(false, language);
            return;
        }

        listLanguage = language;
        AddSearchFilters(language);
        lobbyList.Set(SteamMatchmaking.RequestLobbyList());
    }

    private static void AddSearchFilters(Localisation.Language language)
    {
        SteamMatchmaking.AddRequestLobbyListStringFilter(LANGUAGE, language.ToString(), ELobbyComparison.k_ELobbyComparisonEqual);
        SteamMatchmaking.AddRequestLobbyListStringFilter(OPEN, "1", ELobbyComparison.k_ELobbyComparisonEqual);
        SteamMatchmaking.AddRequestLobbyListDistanceFilter(ELobbyDistanceFilter.k_ELobbyDistanceFilterWorldwide);
        SteamMatchmaking.AddRequestLobbyListResultCountFilter(MAX_RESULTS);
    }

    private void OnLobbyList(LobbyMatchList_t result, bool ioFailure)
    {
        if (ioFailure)
        {
            BoxManager.Instance.ShowInfoBox(Localisation.Active.UICouldNotConnectToMatchmaking);
            return;
        }

        var lobbies = new List<(CSteamID LobbyID, string LobbyName, string ChosenWordlist, int CurrentPlayers)>();
        for (int i = 0; i < result.m_nLobbiesMatching; i++)
        {
            CSteamID id = SteamMatchmaking.GetLobbyByIndex(i);
            if (failedConnects.Contains(SteamMatchmaking.GetLobbyData(id, KEY)))
            {
                continue;
            }
            int.TryParse(SteamMatchmaking.GetLobbyData(id, PLAYERS), out int players);
            lobbies.Add((id, SteamMatchmaking.GetLobbyData(id, NAME), SteamMatchmaking.GetLobbyData(id, WORDLIST), players));
        }

        PublicMatchFinder.SetCandidates(lobbies.Select(x => x.LobbyID));

        if (lobbies.Count > 0)
        {
            LobbyList.Instance.SetActive(lobbies);
            return;
        }

        // Nothing open in this language: the player may host a public lobby instead.
        LobbyList.Instance.Cancel();
        BoxManager.Instance.ShowPromptBox(Localisation.Active.NoLobbyFound, () => RequestPublicMatch(true, listLanguage));
    }

    /// <summary>
    /// Leaves a game out of the lobby list: the key a kick names, or, when empty, the game of the
    /// lobby that was just tried.
    /// </summary>
    public void RegisterFailedConnect(string lobbyKey)
    {
        string key = string.IsNullOrEmpty(lobbyKey) ? SteamMatchmaking.GetLobbyData(CurrentLobby, KEY) : lobbyKey;
        if (!string.IsNullOrEmpty(key))
        {
            failedConnects.Add(key);
        }
    }

    public void ResetFailedConnects()
    {
        failedConnects.Clear();
    }

    #endregion

    #region Hosting

    /// <summary>
    /// Hosts a lobby that only invited friends can join: no lock button, no fallback host. The menu's
    /// Private button; nothing in the game's own code calls it.
    /// </summary>
    public void RequestPrivateMatch()
    {
        HostNewLobby(true, Localisation.ActiveLanguage);
    }

    private void HostNewLobby(bool privateMatch, Localisation.Language language)
    {
        CurrentCancelWaitBox = BoxManager.Instance.ShowWaitBox(null);
        lobbyKey = Guid.NewGuid().ToString();
        CreateLobby(privateMatch, language, () => LobbyManager.s_Singleton.Host());
    }

    /// <summary>
    /// The host, already serving, makes a new lobby of the same kind for its game (another round
    /// after the ending screen) and then runs the callback.
    /// </summary>
    public void RequestSilentCallbackLobby(Action callback)
    {
        CreateLobby(PrivateMatch, lobbyLanguage, callback);
    }

    private void CreateLobby(bool privateMatch, Localisation.Language language, Action then)
    {
        LeaveSteamLobby();
        PrivateMatch = privateMatch;
        lobbyLanguage = language;
        afterLobbyCreated = then;
        lobbyCreated.Set(SteamMatchmaking.CreateLobby(privateMatch ? ELobbyType.k_ELobbyTypePrivate : ELobbyType.k_ELobbyTypePublic, 16));
    }

    private void OnLobbyCreated(LobbyCreated_t result, bool ioFailure)
    {
        if (ioFailure || result.m_eResult != EResult.k_EResultOK)
        {
            CurrentCancelWaitBox?.Invoke();
            BoxManager.Instance.ShowInfoBox(Localisation.Active.UICouldNotConnectToMatchmaking);
            return;
        }

        CurrentLobby = new CSteamID(result.m_ulSteamIDLobby);
        SteamMatchmaking.SetLobbyData(CurrentLobby, KEY, lobbyKey);
        SteamMatchmaking.SetLobbyData(CurrentLobby, NAME, Localisation.Active.PossessiveGame(SteamFriends.GetFriendPersonaName(SteamUser.GetSteamID())));
        SteamMatchmaking.SetLobbyData(CurrentLobby, LANGUAGE, lobbyLanguage.ToString());
        SetLobbyOpen(true);
        if (WordLoader.CustomWords.HasValue)
        {
            SetLobbyWordlist(WordLoader.CustomWords.Value.name.Truncate(35));
        }
        else
        {
            SetLobbyWordlistDefault();
        }

        afterLobbyCreated();
    }

    public void InviteFriends()
    {
        SteamFriends.ActivateGameOverlayInviteDialog(CurrentLobby);
    }

    #endregion

    #region Joining

    /// <summary>
    /// Joins the lobby and then its owner's game, behind a wait box.
    /// </summary>
    public void JoinLobby(CSteamID lobby)
    {
        CurrentCancelWaitBox?.Invoke();
        CurrentCancelWaitBox = BoxManager.Instance.ShowWaitBox(() => CancelJoin(lobby));
        PublicMatchFinder.RegisterJoin(lobby);
        PrivateMatch = false;
        EnterLobby(lobby, false);
    }

    /// <summary>
    /// Joins the Steam lobby of the game this player is already connected to, so it is a member
    /// again (after reconnecting, or when the host made a new lobby).
    /// </summary>
    public void SilentLobbyJoin(ulong id)
    {
        // The host is in its own lobby already.
        if (CurrentLobby.m_SteamID == id)
        {
            return;
        }
        EnterLobby(new CSteamID(id), true);
    }

    private void EnterLobby(CSteamID lobby, bool silent)
    {
        LeaveSteamLobby();
        silentJoin = silent;
        lobbyEntered.Set(SteamMatchmaking.JoinLobby(lobby));
    }

    private void OnLobbyEntered(LobbyEnter_t result, bool ioFailure)
    {
        if (ioFailure || result.m_EChatRoomEnterResponse != (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess)
        {
            Debug.Log($"Could not enter lobby {result.m_ulSteamIDLobby} (response {result.m_EChatRoomEnterResponse}).");
            if (!silentJoin && !PublicMatchFinder.RegisterJoinFail("Lobby not entered"))
            {
                CurrentCancelWaitBox?.Invoke();
                BoxManager.Instance.ShowInfoBox(Localisation.Active.UICouldNotConnectToGameserver);
            }
            return;
        }

        CurrentLobby = new CSteamID(result.m_ulSteamIDLobby);
        if (!silentJoin)
        {
            // The owner's Steam ID, as a decimal string, is the game server's address.
            LobbyManager.s_Singleton.Join(SteamMatchmaking.GetLobbyOwner(CurrentLobby).m_SteamID.ToString());
        }
    }

    private void CancelJoin(CSteamID lobby)
    {
        lobbyEntered.Cancel();
        SteamMatchmaking.LeaveLobby(lobby);
        PublicMatchFinder.RegisterNoLongerNeeded("Join cancelled");
        LobbyManager.DisconnectBoth();
    }

    /// <summary>
    /// A friend's invite accepted in the Steam overlay.
    /// </summary>
    private void OnJoinRequested(GameLobbyJoinRequested_t request)
    {
        if (NetworkClient.active)
        {
            BoxManager.Instance.ShowInfoBox(Localisation.Active.UILeaveLobbyFirst);
            return;
        }
        JoinLobby(request.m_steamIDLobby);
    }

    public void LeaveSteamLobby()
    {
        SteamMatchmaking.LeaveLobby(CurrentLobby);
        CurrentLobby = CSteamID.Nil;
    }

    #endregion

    #region Lobby Data

    /// <summary>
    /// Only open lobbies are listed and counted.
    /// </summary>
    public void SetLobbyOpen(bool open)
    {
        SteamMatchmaking.SetLobbyData(CurrentLobby, OPEN, open ? "1" : "0");
    }

    /// <summary>
    /// A launched game's lobby can no longer be found or joined.
    /// </summary>
    public void SetLobbyLaunched()
    {
        SteamMatchmaking.SetLobbyJoinable(CurrentLobby, false);
    }

    public void SetLobbyWordlist(string name)
    {
        SteamMatchmaking.SetLobbyData(CurrentLobby, WORDLIST, name);
    }

    public void SetLobbyWordlistDefault()
    {
        SetLobbyWordlist(Localisation.Active.DefaultWordlist);
    }

    /// <summary>
    /// Run by the host every few seconds: the lobby's player count follows the game's.
    /// </summary>
    public void PollLobby()
    {
        SteamMatchmaking.SetLobbyData(CurrentLobby, PLAYERS, NetworkManager.singleton.numPlayers.ToString());
    }

    #endregion
}
