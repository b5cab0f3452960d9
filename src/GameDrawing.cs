/*
 * Represents one drawing link in a chain that alternates drawings and GameWord guesses. Next is
 * the guess made from this drawing, and Next.Next is the following drawing. Methods recurse along
 * the chain to append to it, trim it, relink players or summarize it.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameWord;

public class GameDrawing{
    public ChainDGPlayer By;
    public List<DrawModule.LineInformation> Lines;

    public GameWord Next;

    public void ForwardDrawing(ChainDGPlayer by, List<DrawModule.LineInformation> lines) {
        Next.AddDrawing(by, lines);
    }

    /// <summary>
    /// The first guess attaches here; later guesses are passed further down the chain.
    /// </summary>
    public void AddGuess(ChainDGPlayer by, string guess, bool noGuess) {
        if(Next == null) {
            Next = new GameWord { By = by, Word = guess, NoGuess = noGuess};
        }
        else {
            Next.ForwardGuess(by, guess, noGuess);
        }
    }

    //used when the drawing was changed and one is forced to draw.
    //removes a previous guess if there was one.
    public void RemoveLastIfGuess() {
        // Walks two links at a time to the last drawing and removes only that drawing's guess.
        if (Next != null) {
            if (Next.Next == null) {
                Next = null;
            }
            else {
                Next.Next.RemoveLastIfGuess();
            }
        }
    }

    public string GetLastWord() {
        return Next.GetLastWord(false);
    }

    /// <summary>
    /// Returns the lines of the final drawing reached by following the chain.
    /// </summary>
    public List<DrawModule.LineInformation> GetLastPicture() {
        if (Next == null) {
            return Lines;
        }
        else {
            return Next.GetLastPicture();
        }
    }

    public List<GameChainPart> CreateSummary() {
        var result = new List<GameChainPart>();
        CreateSummary(result);
        return result;
    }

    public void RelinkPlayer(ChainDGPlayer previous, ChainDGPlayer now) {
        if((object)By == previous) {
            By = now;
        }
        Next?.RelinkPlayer(previous, now);
    }

    /// <summary>
    /// Each drawing and the guess made from it become one part, added in chain order. A drawing
    /// with no guess yet adds nothing and ends the summary.
    /// </summary>
    private void CreateSummary(List<GameChainPart> parts) {
        if(Next == null) {
            return; //dont add myself - invalid state anyway
        }
        else {
            parts.Add(new GameChainPart {
                DrawType = By.Avatar,
                DrawColor = By.Color,
                DrawNick = By.Nick,
                DrawID = By.SteamID.m_SteamID,
                Drawing = Lines.ToArray(),
                GuessType = Next.By.Avatar,
                GuessColor = Next.By.Color,
                GuessNick = Next.By.Nick,
                NoGuessSubmitted = Next.NoGuess,
                Word = Next.Word
            });
            if (Next.Next != null) {
                Next.Next.CreateSummary(parts);
            }
        }
    }
}
