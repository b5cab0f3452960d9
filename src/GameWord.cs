/*
 * Heads a chain that alternates words and drawings: this word links to a GameDrawing through Next,
 * and that drawing's Next is the following GameWord. Adding, removing, summarising and relinking
 * all walk this chain recursively, passing work to GameDrawing for every link past the first.
 */
using System.Collections.Generic;
using System.Linq;
using static DrawModule;
using Mirror;
using Steamworks;
using UnityEngine;

public class GameWord
{
    public ChainDGPlayer By;
    public string Word;
    public bool NoGuess = false;
    public GameDrawing Next;

    public string[] InitialWordChoice;
    public string ProposedWord;

    public void AddDrawing(ChainDGPlayer by, List<LineInformation> lines)
    {
        // The first drawing becomes Next; any later one is handed down the chain for the drawing
        // to place.
        if (Next == null)
        {
            Next = new GameDrawing {  By = by, Lines = lines };
        }
        else
        {
            Next.ForwardDrawing(by, lines);
        }
    }
    public void RemoveLastIfDrawing()
    {
        if (Next != null)
        {
            // A drawing with no word after it is the last link and is dropped; otherwise the
            // search recurses into the following word.
            if (Next.Next == null)
            {
                Next = null;
            }
            else Next.Next.RemoveLastIfDrawing();
        }
    }

    public void RemoveLastIfGuess()
    {
        if (Next != null)
        {
            Next.RemoveLastIfGuess();
        }
    }

    public void ForwardGuess(ChainDGPlayer by, string guess, bool noGuess)
    {
        // Requires at least one drawing, because Next is used without a null check.
        Next.AddGuess(by, guess, noGuess);
    }

    /// <summary>
    /// Start from the highest matching word, return the last, or the provided word on invariance.
    /// </summary>
    public string GetLastWord(bool finalRound = false)
    {
        // With no drawing, or a drawing that has no guess yet, the starting word is still the
        // latest word, so a chain of word then drawing returns Word.
        if (Next == null || Next.Next == null)
        {
            return Word;
        }
        else
        {
            if (finalRound && Next.Next == null)
            {
                return Word;
            }
            else return Next.GetLastWord();
        }
    }

    public struct GameChainPart
    {
        public GlobalVars.PlayerType DrawType;
        public GlobalVars.PlayerColor DrawColor;
        public string DrawNick;
        public ulong DrawID;
        public GlobalVars.PlayerType GuessType;
        public GlobalVars.PlayerColor GuessColor;
        public string GuessNick;
        public bool NoGuessSubmitted;
        public LineInformation[] Drawing;
        public string Word;
    }

    public (ChainDGPlayer, string, List<GameChainPart>, bool) CreateSummary(bool requiresVote, ChainDGPlayer p)
    {
        return (p, Word, Next.CreateSummary(), requiresVote);
    }

    public List<LineInformation> GetLastPicture()
    {
        return Next.GetLastPicture();
    }

    public void RelinkPlayer(ChainDGPlayer previous, ChainDGPlayer now)
    {
        // The object cast forces a reference comparison, bypassing any equality operator defined
        // for ChainDGPlayer.
        if ((object)By == previous)
            By = now;

        if (Next != null)
            Next.RelinkPlayer(previous, now);
    }

}
