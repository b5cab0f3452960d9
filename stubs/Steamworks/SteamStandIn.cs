// Stand-in-only (not Steamworks API): the Steam back end of this process. Holds the lobby directory
// that SteamMatchmaking works on, lets the start's commands make other Steam users' lobbies,
// members and invites.
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public static class SteamStandIn
    {
        public sealed class Lobby
        {
            public CSteamID Id;
            public ELobbyType Type;
            public int MaxMembers;
            public bool Joinable = true;
            public readonly Dictionary<string, string> Data = new Dictionary<string, string>();
            /// <summary>The first member owns the lobby; when the owner leaves, the next one does.</summary>
            public readonly List<CSteamID> Members = new List<CSteamID>();
            public CSteamID Owner => Members.Count > 0 ? Members[0] : CSteamID.Nil;
        }

        static readonly List<Lobby> lobbies = new List<Lobby>();
        static ulong lastLobby = 109775240917155840UL;

        /// <summary>Every live lobby, oldest first.</summary>
        public static IReadOnlyList<Lobby> Lobbies => lobbies;

        public static Lobby FindLobby(ulong id) => lobbies.FirstOrDefault(l => l.Id.m_SteamID == id);

        /// <summary>
        /// Makes a lobby (up to 16 members) owned and joined by another Steam user, with data given as
        /// "key=value" (the game reads name, language, open, wordlist, players, lobbyKey).
        /// </summary>
        public static CSteamID AddLobby(ulong owner, bool isPublic, params string[] data)
        {
            CSteamID id = AddLobby(new CSteamID(owner), isPublic ? ELobbyType.k_ELobbyTypePublic : ELobbyType.k_ELobbyTypePrivate, 16);
            foreach (string pair in data)
            {
                int eq = pair.IndexOf('=');
                SetLobbyData(id.m_SteamID, pair.Substring(0, eq), pair.Substring(eq + 1));
            }
            return id;
        }

        internal static CSteamID AddLobby(CSteamID owner, ELobbyType type, int maxMembers)
        {
            var lobby = new Lobby { Id = new CSteamID(++lastLobby), Type = type, MaxMembers = maxMembers };
            lobby.Members.Add(owner);
            lobbies.Add(lobby);
            return lobby.Id;
        }

        public static void SetLobbyData(ulong lobby, string key, string value) => FindLobby(lobby).Data[key] = value;

        public static void AddMember(ulong lobby, ulong user)
        {
            Lobby l = FindLobby(lobby);
            if (!l.Members.Contains(new CSteamID(user))) l.Members.Add(new CSteamID(user));
        }

        /// <summary>A lobby that its last member leaves is gone.</summary>
        public static void RemoveMember(ulong lobby, ulong user)
        {
            Lobby l = FindLobby(lobby);
            if (l != null && l.Members.Remove(new CSteamID(user)) && l.Members.Count == 0)
            {
                lobbies.Remove(l);
            }
        }

        /// <summary>The signed-in user accepts a friend's invite to a lobby in the overlay (GameLobbyJoinRequested_t).</summary>
        public static void AcceptInvite(ulong lobby, ulong friend) =>
            SteamAPI.Post(new GameLobbyJoinRequested_t { m_steamIDLobby = new CSteamID(lobby), m_steamIDFriend = new CSteamID(friend) });
    }
}
