// Stand-in for Steamworks.NET's CSteamID, SteamUser, SteamFriends and SteamUtils: the signed-in user
// comes from the environment (STEAM_ID, STEAM_NAME; STEAM_CHINA=1 for the Steam China launcher), the
// overlay is only noted (logged), and the text filter passes text through.
using System;
using UnityEngine;

namespace Steamworks
{
    public struct CSteamID : IEquatable<CSteamID>
    {
        public static readonly CSteamID Nil = new CSteamID();
        public ulong m_SteamID;

        public CSteamID(ulong id)
        {
            m_SteamID = id;
        }

        public bool Equals(CSteamID other) => m_SteamID == other.m_SteamID;
        public override bool Equals(object other) => other is CSteamID id && Equals(id);
        public override int GetHashCode() => m_SteamID.GetHashCode();
        public override string ToString() => m_SteamID.ToString();
        public static bool operator ==(CSteamID a, CSteamID b) => a.m_SteamID == b.m_SteamID;
        public static bool operator !=(CSteamID a, CSteamID b) => a.m_SteamID != b.m_SteamID;
    }

    public static class SteamUser
    {
        /// <summary>STEAM_ID (decimal), else 76561198000000001.</summary>
        public static CSteamID GetSteamID() =>
            new CSteamID(ulong.TryParse(Environment.GetEnvironmentVariable("STEAM_ID"), out ulong id) ? id : 76561198000000001UL);
    }

    public static class SteamFriends
    {
        /// <summary>The signed-in user's name is STEAM_NAME (else "Player"); Steam knows no other names here.</summary>
        public static string GetFriendPersonaName(CSteamID id)
        {
            string name = Environment.GetEnvironmentVariable("STEAM_NAME");
            return id != SteamUser.GetSteamID() ? "[unknown]" : string.IsNullOrEmpty(name) ? "Player" : name;
        }

        public static void ActivateGameOverlayInviteDialog(CSteamID lobby) => Note($"invite {lobby}");

        public static void ActivateGameOverlayToUser(string dialog, CSteamID id) => Note($"{dialog} {id}");

        static void Note(string call) => Debug.Log($"Steam overlay: {call}");
    }

    public enum ETextFilteringContext
    {
        k_ETextFilteringContextGameContent = 1,
        k_ETextFilteringContextChat = 2,
    }

    public static class SteamUtils
    {
        public static bool IsSteamChinaLauncher()
        {
            string v = Environment.GetEnvironmentVariable("STEAM_CHINA");
            return v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase);
        }

        public static bool InitFilterText(uint unFilterOptions = 0) => true;

        /// <summary>Steam's filter finds nothing to filter here: the text comes back unchanged.</summary>
        public static int FilterText(ETextFilteringContext eContext, CSteamID sourceSteamID, string pchInputMessage, out string pchOutFilteredText, uint nByteSizeOutFilteredText)
        {
            pchOutFilteredText = pchInputMessage;
            return 0;
        }
    }
}
