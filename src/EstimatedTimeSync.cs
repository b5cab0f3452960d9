/*
 * Estimates the game length in minutes on the server and syncs it to clients, whose hook writes
 * the localised text. Recalculate picks a formula by game mode, using the lobby player count and
 * global settings. Other code reaches it through the static Instance set in Awake.
 */
using Mirror;
using System;
using TMPro;
using UnityEngine;

public class EstimatedTimeSync : NetworkBehaviour
{
    public TextMeshProUGUI Text;
    public static EstimatedTimeSync Instance;
    [SyncVar(hook = "OnTimeUpdated")]
    int Time;

    private void Awake()
    {
        Instance = this;
    }
    public void Recalculate()
    {
        if (isServer)
        {
            int players = LobbyPlayerList.Instance.Players.Count;
            if (GameModeSwitcher.SyncMode)
            {
                CalculateSyncTime(players);
            }
            else
            {
                CalculateChainTime(players);
            }
            // SyncVars are plain fields here: the host calls the hook by hand, as its generated setter would.
            OnTimeUpdated(0, Time);
        }
    }

    void CalculateChainTime(int players)
    {
        int wordChoiceTime = 15 * GlobalVars.RoundCount;
        // Turns per round use the smaller of player count and chain length. Integer division
        // halves each term before the final 0.8 scaling.
        int turnsTimePerRound = GlobalVars.DRAW_TIME * System.Math.Min(players, GlobalVars.ChainLength) / 2 + 33 * System.Math.Min(players, GlobalVars.ChainLength) / 2;
        TimeSpan realTime = TimeSpan.FromSeconds((wordChoiceTime + turnsTimePerRound * GlobalVars.RoundCount +
            players * System.Math.Min(players, GlobalVars.ChainLength) *
            (BrushOptions.FastModeEnabled ? 5 : 15) * GlobalVars.RoundCount) * 0.8);
        // Rounded up, so any part of a minute counts as a whole minute.
        Time = Mathf.CeilToInt((float)realTime.TotalMinutes);
    }
    void CalculateSyncTime(int players)
    {
        // For example, 2 rounds with 4 players and a DRAW_TIME of 60 gives 2 × 4 × 60 × 0.75 = 360
        // s, shown as 6 minutes.
        TimeSpan realTime = TimeSpan.FromSeconds(GlobalVars.RoundCount * players * GlobalVars.DRAW_TIME * 0.75f);
        Time = Mathf.CeilToInt((float)realTime.TotalMinutes);
    }
    void OnTimeUpdated(int _, int time)
    {
        Text.text = Localisation.Active.Minutes(time);
    }

}
