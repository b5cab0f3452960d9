/*
 * Supplies the English text for the game's Localisation contract. Fixed phrases are overridden
 * read-only properties. Phrases that include names or numbers are overridden methods that build a
 * new string on each call. UI labels come from a key-to-text table. The constructor builds that
 * table once and UIDictionary hands it out, so every lookup by TranslateText.TranslateKey reads
 * the same instance.
 */
using System;
using System.Collections.Generic;

public class EnglishLocalisation : Localisation
{
    /// <summary>
    /// Label text by key. It is null until the constructor's last step assigns the filled table,
    /// and it is never reassigned after that.
    /// </summary>
    Dictionary<TranslateText.TranslateKey, string> uiDictionary;

    public override string UICouldNotConnectToGameserver => "Could not connect to game server.";

    public override string UICouldNotConnectToMatchmaking => "Connection to matchmaking servers failed.";

    public override string UILeaveLobbyFirst => "Please leave the current lobby before you join a new one.";

    public override string UIPleaseWait => "Please wait.";

    /// <summary>
    /// The \n splits the question over two lines.
    /// </summary>
    public override string UIExitLobby => "Do you really want\nto leave the lobby?";

    public override string UIDisconnected => "Connection to server was lost.";

    /// <summary>
    /// The {0} placeholder is returned unfilled because the property does no formatting, so whoever
    /// shows it must substitute the count; string.Format with 5 gives "Game starting in 5..".
    /// </summary>
    public override string UIGameStartingIn => "Game starting in {0}..";

    public override string ReallyQuit => "Do you really want to quit?";

    public override string HonorableMentions => "Honorable Mentions";

    public override string RunnerUp => "Runner Up";

    public override string Victors => "The Winner!";

    public override string FinalRound => "Final Round!";

    /// <summary>
    /// GlobalVars.RoundCount is read at call time as the total, so round 2 with a count of 5 gives
    /// "Round 2/5"; round is printed as given, with no range check.
    /// </summary>
    public override string Round(byte round) => $"Round {round}/{GlobalVars.RoundCount}";

    public override string PleaseDraw => "Get ready to draw!";
    
    public override string PleaseGuess => "Get ready to guess!";

    /// <summary>
    /// The possessive is appended to nick as given: a nick of P1 gives "P1's favourite drawing:".
    /// </summary>
    public override string FavouriteDrawing(string nick) => nick + "'s favourite drawing:";

    /// <summary>
    /// Returns the field itself rather than a copy, so a change a caller makes to the table is seen
    /// by every later lookup.
    /// </summary>
    public override Dictionary<TranslateText.TranslateKey, string> UIDictionary => uiDictionary;

    public override string UIJoinedLobby(string nick) => nick + " joined.";

    public override string UILeftLobby(string nick) => nick + " left.";

    public override string ReceivingFrom(string leftNeighbour) => "Receiving from " + leftNeighbour;

    public override string GivingTo(string rightNeighbour) => "Giving to " + rightNeighbour;

    /// <summary>
    /// turnsRemaining is printed as given, e.g. 3 gives "3 turns remaining".
    /// </summary>
    public override string TurnsRemaining(byte turnsRemaining) => $"{turnsRemaining} turns remaining";

    public override string GuessPlayer(string guessNick) => guessNick + " guessed:";

    /// <summary>
    /// The text ends at the colon, so the new word itself is not part of this string.
    /// </summary>
    public override string NoGuessSubmitted(string guessNick) => guessNick + " didn't guess anything! New word:";

    public override string LobbyCode(string code) => "Lobby Code: " + code;

    /// <summary>
    /// Both values are joined unchanged: drawNick P1 and word cat give "P1 drew: cat".
    /// </summary>
    public override string DrawPlayer(string drawNick, string word) => drawNick + " drew: " + word;

    public override string EditorWordCount(int words) => $"Word Count: {words}";

    public override string EditorUploadFailed => "The item could not be uploaded to the workshop.";

    public override string EditorUploadSuccess => "The item was uploaded successfully! Thank you!";

    /// <summary>
    /// seconds is shown as given; with 90 it reads "You have 90 seconds to draw.".
    /// </summary>
    public override string VoteBoxTime(int seconds) => $"You have {seconds} seconds to draw.";

    /// <summary>
    /// These color-mode descriptions state their counts (3 nuances, 8 colors) as fixed text, not as
    /// values read from any setting.
    /// </summary>
    public override string SingleColor => "Players can only draw in their own color.";

    public override string ToneColor => "Players can draw in 3 nuances of their color.";

    public override string MultiColor => "Players can draw in 8 different colors.";

    public override string Easy => "Easy";

    public override string Normal => "Normal";

    public override string Difficult => "Difficult";

    public override string VeryDifficult => "Very difficult";

    public override string JustOnePen => "Just one pen.";

    public override string NormalMode => "Normal mode.";

    public override string InvisibleMode => "Your drawings turn invisible!";

    /// <summary>
    /// Labels for the three screenshot-saving choices: none, own or all.
    /// </summary>
    public override string SaveNoScreenshots => "None";

    public override string SaveOwnScreenshots => "Own";

    public override string SaveAllScreenshots => "All";

    /// <summary>
    /// Worded as a yes/no question, so the text can serve as a prompt offering to start a public
    /// lobby.
    /// </summary>
    public override string NoLobbyFound => "No open lobby could be found! Do you want to start your own public lobby?";

    /// <summary>
    /// The ~ marks the value as approximate; time is not rounded or converted here, so 3 gives "~ 3
    /// mins".
    /// </summary>
    public override string Minutes(int time) => $"~ {time} mins";

    /// <summary>
    /// YouCanPoints and YouWillPoints take the same score but differ in tense; both insert
    /// currentScore unchanged, e.g. 50 gives "Guess for 50 points!".
    /// </summary>
    public override string YouCanPoints(int currentScore) => $"Guess for {currentScore} points!";

    public override string YouWillPoints(int currentScore) => $"You will get {currentScore} points!";

    public override string PlayerGuessedIt(string nick) => nick + " guessed it!";

    public override string PlayersRemaining(byte playersRem) => $"{playersRem} players remaining";

    public override string PlayerTurn(string currentNick) => currentNick + "'s turn";

    /// <summary>
    /// playerString is placed on its own line between the heading and the waiting note, so a list
    /// of names stays apart from both.
    /// </summary>
    public override string PlayersDisconnected(string playerString) => "Players have disconnected:\n" + playerString + "\nWaiting for reconnect..";

    /// <summary>
    /// The attempt number goes on a second line after the \n, e.g. 2 gives "Disconnected. Trying to
    /// reconnect" then "Attempt 2".
    /// </summary>
    public override string TryReconnect(int attempt) => $"Disconnected. Trying to reconnect\nAttempt {attempt}";

    public override string ReconnectWelcomeBack(string nick) => "Welcome back, " + nick + "!";

    public override string PossessiveGame(string personalName) => personalName + "'s game";

    public override string DefaultWordlist => "Default words";

    public override string RGBColorMode => "Players can draw in all colors.";

    /// <summary>
    /// This is a method rather than a table entry like PleaseTypeOwnWord because it has to name the
    /// neighbour.
    /// </summary>
    public override string PleaseTypeNeighbourWord(string nick) => "Type a good word for " + nick;

    public override string MultipleBrushes => "Multiple brushes.";

    public EnglishLocalisation()
    {
        // The table is filled in a local first and assigned to the field only at the end, so
        // UIDictionary never exposes a half-built table; if any Add throws, the field stays null.
        Dictionary<TranslateText.TranslateKey, string> dict = new Dictionary<TranslateText.TranslateKey, string>();

        // Dictionary.Add throws ArgumentException on a repeated key, so each key may appear only
        // once; adding an existing key makes the constructor fail.
        dict.Add(TranslateText.TranslateKey.Chat, "Chat");
        // This entry is separate from the PleaseDraw property, which returns different text; table
        // keys and properties are looked up independently.
        dict.Add(TranslateText.TranslateKey.PleaseDraw, "Please draw:");
        dict.Add(TranslateText.TranslateKey.WaitPlayers, "~Waiting for other players~");
        dict.Add(TranslateText.TranslateKey.WhatIsThis, "What is this?");
        dict.Add(TranslateText.TranslateKey.DoesItMatch, "Does this match?");
        dict.Add(TranslateText.TranslateKey.ItIsMatched, "It's a match!");
        dict.Add(TranslateText.TranslateKey.Music, "Music");
        dict.Add(TranslateText.TranslateKey.Sound, "Sounds");
        dict.Add(TranslateText.TranslateKey.PleaseChooseWord, "Please choose the word you want to draw:");
        dict.Add(TranslateText.TranslateKey.SaveScreenshot, "Screenshot saved!");
        dict.Add(TranslateText.TranslateKey.ChooseFavouriteDrawing, "Choose your favourite drawing!");
        dict.Add(TranslateText.TranslateKey.Title, "Draw&Guess");
        dict.Add(TranslateText.TranslateKey.NumRounds, "Rounds:");
        dict.Add(TranslateText.TranslateKey.CustomWords, "Custom words:");
        dict.Add(TranslateText.TranslateKey.Settings, "Settings");
        dict.Add(TranslateText.TranslateKey.ChainLength, "Chain Length");
        dict.Add(TranslateText.TranslateKey.ThreeShades, "Allow three shades");
        dict.Add(TranslateText.TranslateKey.ThickBrush, "Allow thick brush");
        dict.Add(TranslateText.TranslateKey.FastMode, "Fast Mode");
        dict.Add(TranslateText.TranslateKey.Resolution, "Resolution");
        dict.Add(TranslateText.TranslateKey.FullScreen, "Full-screen");
        dict.Add(TranslateText.TranslateKey.Clear, "Clear");
        dict.Add(TranslateText.TranslateKey.Load, "Load");
        dict.Add(TranslateText.TranslateKey.Save, "Save");
        dict.Add(TranslateText.TranslateKey.Delete, "Delete");
        dict.Add(TranslateText.TranslateKey.Publish, "Publish");
        dict.Add(TranslateText.TranslateKey.Words, "Words");
        dict.Add(TranslateText.TranslateKey.Topic, "Topic");
        dict.Add(TranslateText.TranslateKey.Language, "Language");
        dict.Add(TranslateText.TranslateKey.Description, "Description");
        dict.Add(TranslateText.TranslateKey.ReallyClearAll, "Do you really want to clear all fields?");
        dict.Add(TranslateText.TranslateKey.FileSaved, "File was saved.");
        dict.Add(TranslateText.TranslateKey.FileSaveError, "There was an error while saving the file.");
        dict.Add(TranslateText.TranslateKey.ReallyDeleteFile, "Do you really want to delete this?");
        dict.Add(TranslateText.TranslateKey.ViewAgreement, "View Agreement");
        dict.Add(TranslateText.TranslateKey.Proceed, "Proceed?");

        // Built from two concatenated literals. The \n\n leaves a blank line before the numbered
        // rules. The closing colon is followed by nothing, so the terms of service themselves are
        // not part of this text.
        dict.Add(TranslateText.TranslateKey.SteamInfo, "Submit your word set to the Steam workshop and share it with players world-wide!\n\n" +
            "1. Please take care to submit good word lists ;-)\n2. Please do not submit duplicates.\n3. By submitting this item, you agree to the workshop terms of service:");

        dict.Add(TranslateText.TranslateKey.ReallyExit, "Do you really want to leave? Unsaved changes will be lost!");
        dict.Add(TranslateText.TranslateKey.MoreFiles, "More?");

        dict.Add(TranslateText.TranslateKey.MeetOthers, "Meet others to play with!");
        dict.Add(TranslateText.TranslateKey.PleaseVoteOnSettings, "Please vote on the game settings:");

        dict.Add(TranslateText.TranslateKey.Vote, "Vote");
        dict.Add(TranslateText.TranslateKey.PleaseConfigureSettings, "Please configure the game settings:");

        // The Configure key maps to "Game Mode", so a key's name need not match its label.
        dict.Add(TranslateText.TranslateKey.Configure, "Game Mode");
        dict.Add(TranslateText.TranslateKey.Update, "Update");
        dict.Add(TranslateText.TranslateKey.ProceedUpdate, "Do you want to update your workshop item?");
        dict.Add(TranslateText.TranslateKey.Updated, "Your workshop item was updated!");
        dict.Add(TranslateText.TranslateKey.CopiedClipboard, "Code copied to clipboard!");
        dict.Add(TranslateText.TranslateKey.EnterRoomCode, "Use Lobby Code:");
        dict.Add(TranslateText.TranslateKey.InvalidRoomCode, "Invalid Lobby Code!");
        dict.Add(TranslateText.TranslateKey.AutoSaveScreenshot, "Auto-Save Drawings");
        dict.Add(TranslateText.TranslateKey.SureYouWantToSubmit, "Are you sure you want to submit nothing?");
        dict.Add(TranslateText.TranslateKey.Host, "Host");
        dict.Add(TranslateText.TranslateKey.Join, "Join");
        dict.Add(TranslateText.TranslateKey.Public, "Public");
        dict.Add(TranslateText.TranslateKey.Private, "Private");
        dict.Add(TranslateText.TranslateKey.RoomCode, "Room Code");

        // The player ranges in the mode hints are text only; nothing here enforces them.
        dict.Add(TranslateText.TranslateKey.SyncModeHint, "(2 - 16 players)\n\nOne player draws a word. The others try to guess it as fast as they can! The faster they guess correctly, the more points they get!");
        // Concatenated across two lines; the \n\n separates the player range from the rules in
        // both hints.
        dict.Add(TranslateText.TranslateKey.ChainModeHint, "(4 - 16 players)\n\nEach player alternates between guessing what their neighbour drew, and drawing their neighbours' guess. " +
            "If your word is still the same in the end after several people have drawn it, you score!");
        dict.Add(TranslateText.TranslateKey.Guess, "Guess!");

        dict.Add(TranslateText.TranslateKey.HostHasPaused, "The host has paused the game.");
        dict.Add(TranslateText.TranslateKey.NotEnoughPlayers, "Not enough players to continue the game.");
        dict.Add(TranslateText.TranslateKey.TheWordWas, "The word was..");
        dict.Add(TranslateText.TranslateKey.AllowVoting, "Allow game mode voting");
        dict.Add(TranslateText.TranslateKey.QuitForGood, "Quit");
        dict.Add(TranslateText.TranslateKey.ReturnToLobby, "Return to lobby");

        dict.Add(TranslateText.TranslateKey.PleaseTypeOwnWord, "Please type a good word for you to draw.");
        dict.Add(TranslateText.TranslateKey.GetRandomWord, "Get a random word instead.");

        dict.Add(TranslateText.TranslateKey.DoYouWantThisWord, "Do you want to draw this word?");
        dict.Add(TranslateText.TranslateKey.RejectGivenWord, "Reject this word and get a random word instead.");

        dict.Add(TranslateText.TranslateKey.ShowMyWordlists, "Show my word lists");
        dict.Add(TranslateText.TranslateKey.OwnersWordList, "Owner's word lists");

        // The two hints that follow differ by mode: in chain mode players pick words for their
        // neighbours, and in sync mode players pick their own.
        dict.Add(TranslateText.TranslateKey.AllowPlayerWords, "Allow player words");
        dict.Add(TranslateText.TranslateKey.PlayersCanChooseChain, "(Players can choose words for their neighbours)");
        dict.Add(TranslateText.TranslateKey.PlayersCanChooseSync, "(Players can choose their own words)");

        uiDictionary = dict;
    }
}
