/*
 * Shows per-turn game status and a live ranking of players who guessed the word. SetTurnInfo
 * starts each turn by wiping the player table and the shared rank counter, so players must be
 * re-added through AddBasePlayer afterwards. AddCorrectGuess gives a player the next rank, and
 * every change rebuilds the Rankings rich text, with ranked players first in guess order and
 * unranked players after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InfoSection : MonoBehaviour
{
    public TextMeshProUGUI MajorRound;
    public TextMeshProUGUI RemainingPlayers;
    public TextMeshProUGUI TurnText;
    public TextMeshProUGUI PointsText;
    public TextMeshProUGUI CharInfoText;
    public TextMeshProUGUI Rankings;
    public Color BasePlayerColor;
    public Color CorrectPlayerColor;

    /// <summary>
    /// Keyed by player id; AddBasePlayer overwrites any existing entry for the same id, which drops
    /// any rank it had.
    /// </summary>
    Dictionary<ulong, RankEntry> PlayerNickPositions = new Dictionary<ulong, RankEntry>();

    public void SetPossiblePoints(int currentScore, bool caller)
    {
        PointsText.text = caller ? Localisation.Active.YouWillPoints(currentScore) : Localisation.Active.YouCanPoints(currentScore);
    }

    public void SetTurnInfo(byte playersRem, byte majorRound, byte totalRounds, string currentNick)
    {
        Reset();
        MajorRound.text = majorRound == totalRounds ? Localisation.Active.FinalRound : Localisation.Active.Round(majorRound);
        RemainingPlayers.text = Localisation.Active.PlayersRemaining(playersRem);
        TurnText.text = Localisation.Active.PlayerTurn(currentNick);
        CharInfoText.text = string.Empty;
    }

    public void SetWordInfo(byte wordLength)
    {
        var str = string.Empty;
        // Each letter gets one underscore slot. A length of 3 gives "_ _ _" once Trim removes the
        // trailing space, and 0 leaves the text empty.
        for(var i = 0; i < wordLength; i++)
        {
            str += "_ ";
        }

        CharInfoText.text = str.Trim();
    }

    public void AddBasePlayer(ulong id, string nick)
    {
        PlayerNickPositions[id] = new RankEntry
        {
            Nick = nick,
            BasePlayerColor = BasePlayerColor,
            RankedPlayerColor = CorrectPlayerColor,
        };
        RecreateText();
    }

    public void RemoveId(ulong id)
    {
        PlayerNickPositions.Remove(id);
        RecreateText();
    }

    public void AddCorrectGuess(ulong id)
    {
        // Ids that are not in the table are ignored.
        if (PlayerNickPositions.TryGetValue(id, out RankEntry value))
        {
            value.SetRank();
            RecreateText();
            SyncDGPlayer.SyncLocalPlayer.GuessModule.ReceiveSystemCall(Localisation.Active.PlayerGuessedIt(value.Nick));
            RecreateText();
        }
    }

    private void RecreateText()
    {
        // Unranked entries keep Rank int.MaxValue, so the ordering puts them last, and ranked ones
        // are renumbered 1, 2, 3 to close gaps. For example, with A=1, B=2 and C=3, removing B
        // gives A=1 and C=2. NextRank is still 4, so the next guesser is stored as 4 and shown as
        // 3.
        var rank = 1;
        Rankings.text = string.Empty;
        foreach (var e in PlayerNickPositions.Values.OrderBy(x => x.Rank))
        {
            if (e.HasRank)
            {
                e.Rank = rank;
                rank++;
            }
            Rankings.text += e.GetRankString();
        }
    }

    private void Reset()
    {
        PlayerNickPositions = new Dictionary<ulong, RankEntry>();
        RankEntry.Reset();
        Rankings.text = string.Empty;
    }

    private class RankEntry
    {
        /// <summary>
        /// This counter is static, so every entry draws from it. Only RankEntry.Reset, which
        /// InfoSection.Reset calls, sets it back to 1.
        /// </summary>
        private static int NextRank = 1;

        public int Rank = int.MaxValue;
        public string Nick;
        public Color BasePlayerColor;
        public Color RankedPlayerColor;
        public bool HasRank { get; private set; } = false;

        public void SetRank()
        {
            Rank = NextRank;
            NextRank++;
            HasRank = true;
        }

        public string GetRankString()
        {
            if (!HasRank)
            {
                return $"<nobr><color=#{ColorUtility.ToHtmlStringRGBA(BasePlayerColor)}>{Nick} </color></nobr>";
            }
            return $"<nobr><color=#{ColorUtility.ToHtmlStringRGBA(RankedPlayerColor)}>{Rank}. {Nick} </color></nobr>";
        }

        public static void Reset()
        {
            NextRank = 1;
        }
    }
}
