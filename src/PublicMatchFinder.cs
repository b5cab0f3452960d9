using System.Collections.Generic;
using Steamworks;
using UnityEngine;

/// <summary>
/// Carries a public match join over failed connections: while the player joins one of the listed
/// public lobbies, a failed connection moves on to the next listed lobby, until one connects or
/// none is left.
/// </summary>
public static class PublicMatchFinder
{
    /// <summary>
    /// The listed public lobbies not tried yet, in list order.
    /// </summary>
    private static readonly List<CSteamID> Candidates = new List<CSteamID>();
    private static bool JoinPending;

    /// <summary>
    /// The lobbies of the latest public list.
    /// </summary>
    public static void SetCandidates(IEnumerable<CSteamID> lobbies)
    {
        Candidates.Clear();
        Candidates.AddRange(lobbies);
    }

    /// <summary>
    /// Joining a listed lobby makes a public join pending; any other join is not one.
    /// </summary>
    public static void RegisterJoin(CSteamID lobby)
    {
        JoinPending = Candidates.Remove(lobby);
    }

    /// <summary>
    /// True when a public join was pending and the next listed lobby is being joined, so the
    /// failure needs no other handling.
    /// </summary>
    public static bool RegisterJoinFail(string reason)
    {
        if (!JoinPending)
        {
            return false;
        }

        JoinPending = false;
        Debug.Log($"Public match join failed: {reason}. Lobbies left to try: {Candidates.Count}");
        if (Candidates.Count == 0)
        {
            return false;
        }

        SteamLobbyHandler.Instance.JoinLobby(Candidates[0]);
        return true;
    }

    /// <summary>
    /// Ends the search (connected, or given up).
    /// </summary>
    public static void RegisterNoLongerNeeded(string reason)
    {
        if (JoinPending)
        {
            Debug.Log($"Public match search ended: {reason}");
        }
        JoinPending = false;
        Candidates.Clear();
    }
}
