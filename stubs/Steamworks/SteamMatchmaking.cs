// Stand-in for Steamworks.NET's SteamMatchmaking and its lobby types: lobbies live in this process
// (SteamStandIn.Lobbies); create, join, leave, lobby data, owner and the lobby search answer through
// SteamAPI.RunCallbacks as Steam's call results do.
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public enum EResult
    {
        k_EResultOK = 1,
    }

    public enum ELobbyType
    {
        k_ELobbyTypePrivate = 0,
        k_ELobbyTypePublic = 2,
    }

    public enum ELobbyComparison
    {
        k_ELobbyComparisonEqual = 0,
    }

    public enum ELobbyDistanceFilter
    {
        k_ELobbyDistanceFilterWorldwide = 3,
    }

    public enum EChatRoomEnterResponse
    {
        k_EChatRoomEnterResponseSuccess = 1,
        k_EChatRoomEnterResponseDoesntExist = 2,
        k_EChatRoomEnterResponseNotAllowed = 3,
        k_EChatRoomEnterResponseFull = 4,
    }

    public struct LobbyCreated_t
    {
        public EResult m_eResult;
        public ulong m_ulSteamIDLobby;
    }

    public struct LobbyEnter_t
    {
        public ulong m_ulSteamIDLobby;
        public uint m_EChatRoomEnterResponse;
    }

    public struct LobbyMatchList_t
    {
        public uint m_nLobbiesMatching;
    }

    public struct GameLobbyJoinRequested_t
    {
        public CSteamID m_steamIDLobby;
        public CSteamID m_steamIDFriend;
    }

    public static class SteamMatchmaking
    {
        static readonly List<(string Key, string Value)> filters = new List<(string, string)>();
        static int resultLimit = 50;
        static List<CSteamID> results = new List<CSteamID>();

        public static SteamAPICall_t CreateLobby(ELobbyType eLobbyType, int cMaxMembers)
        {
            CSteamID lobby = SteamStandIn.AddLobby(SteamUser.GetSteamID(), eLobbyType, cMaxMembers);
            return SteamAPI.Post(new LobbyCreated_t { m_eResult = EResult.k_EResultOK, m_ulSteamIDLobby = lobby.m_SteamID });
        }

        public static SteamAPICall_t JoinLobby(CSteamID steamIDLobby)
        {
            SteamStandIn.Lobby lobby = SteamStandIn.FindLobby(steamIDLobby.m_SteamID);
            CSteamID me = SteamUser.GetSteamID();
            var response = lobby == null ? EChatRoomEnterResponse.k_EChatRoomEnterResponseDoesntExist
                : lobby.Members.Contains(me) ? EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess
                : !lobby.Joinable ? EChatRoomEnterResponse.k_EChatRoomEnterResponseNotAllowed
                : lobby.Members.Count >= lobby.MaxMembers ? EChatRoomEnterResponse.k_EChatRoomEnterResponseFull
                : EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess;
            if (response == EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess)
            {
                SteamStandIn.AddMember(steamIDLobby.m_SteamID, me.m_SteamID);
            }
            return SteamAPI.Post(new LobbyEnter_t { m_ulSteamIDLobby = steamIDLobby.m_SteamID, m_EChatRoomEnterResponse = (uint)response });
        }

        public static void LeaveLobby(CSteamID steamIDLobby) => SteamStandIn.RemoveMember(steamIDLobby.m_SteamID, SteamUser.GetSteamID().m_SteamID);

        public static CSteamID GetLobbyOwner(CSteamID steamIDLobby) => SteamStandIn.FindLobby(steamIDLobby.m_SteamID)?.Owner ?? CSteamID.Nil;

        public static string GetLobbyData(CSteamID steamIDLobby, string pchKey) =>
            SteamStandIn.FindLobby(steamIDLobby.m_SteamID)?.Data.TryGetValue(pchKey, out string value) == true ? value : "";

        /// <summary>Only the owner may write lobby data; a changed value is printed.</summary>
        public static bool SetLobbyData(CSteamID steamIDLobby, string pchKey, string pchValue)
        {
            SteamStandIn.Lobby lobby = OwnLobby(steamIDLobby);
            if (lobby != null && GetLobbyData(steamIDLobby, pchKey) != pchValue) UnityEngine.Debug.Log($"Steam lobby data: {pchKey}={pchValue}");
            if (lobby != null) lobby.Data[pchKey] = pchValue;
            return lobby != null;
        }

        /// <summary>A lobby that is not joinable is not found by searches and cannot be joined.</summary>
        public static bool SetLobbyJoinable(CSteamID steamIDLobby, bool bLobbyJoinable)
        {
            SteamStandIn.Lobby lobby = OwnLobby(steamIDLobby);
            if (lobby != null) lobby.Joinable = bLobbyJoinable;
            return lobby != null;
        }

        static SteamStandIn.Lobby OwnLobby(CSteamID id)
        {
            SteamStandIn.Lobby lobby = SteamStandIn.FindLobby(id.m_SteamID);
            return lobby != null && lobby.Owner == SteamUser.GetSteamID() ? lobby : null;
        }

        #region Search

        public static void AddRequestLobbyListStringFilter(string pchKeyToMatch, string pchValueToMatch, ELobbyComparison eComparisonType) =>
            filters.Add((pchKeyToMatch, pchValueToMatch));

        /// <summary>Every lobby of this process is near: the distance drops none.</summary>
        public static void AddRequestLobbyListDistanceFilter(ELobbyDistanceFilter eLobbyDistanceFilter) { }

        public static void AddRequestLobbyListResultCountFilter(int cMaxResults) => resultLimit = cMaxResults;

        /// <summary>
        /// Public, joinable lobbies whose data match every filter, oldest first, at most the count
        /// limit (50 unless set). As with Steam, the filters hold for this one request, and
        /// GetLobbyByIndex reads the results that arrived last.
        /// </summary>
        public static SteamAPICall_t RequestLobbyList()
        {
            List<CSteamID> found = SteamStandIn.Lobbies
                .Where(l => l.Type == ELobbyType.k_ELobbyTypePublic && l.Joinable)
                .Where(l => filters.All(f => l.Data.TryGetValue(f.Key, out string v) && v == f.Value))
                .Take(resultLimit).Select(l => l.Id).ToList();
            filters.Clear();
            resultLimit = 50;
            return SteamAPI.Post(new LobbyMatchList_t { m_nLobbiesMatching = (uint)found.Count }, () => results = found);
        }

        /// <summary>A lobby of the last search's results.</summary>
        public static CSteamID GetLobbyByIndex(int iLobby) => iLobby >= 0 && iLobby < results.Count ? results[iLobby] : CSteamID.Nil;

        #endregion
    }
}
