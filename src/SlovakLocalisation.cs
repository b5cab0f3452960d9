/*
 * Supplies the Slovak text for the game's localisation layer by overriding members of
 * Localisation. Fixed UI labels sit in a dictionary keyed by TranslateText.TranslateKey and handed
 * out through UIDictionary. The other messages are overrides that either return a constant string
 * or build a sentence around a nickname, count or score passed in. The class changes nothing after
 * construction, so its members can be called in any order. Several templates rely on String.Format
 * markers such as {0}, which must survive any edit of the wording.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every public member below carries override, so each must match a virtual or abstract member of
/// Localisation by name, type and parameters, or the class will not compile.
/// </summary>
public class SlovakLocalisation : Localisation
{
    /// <summary>
    /// Filled once per instance by a collection initializer, which calls Add for each pair, so
    /// listing a key twice would throw when the object is constructed. The SteamInfo entry is
    /// joined from four literals with +. A blank line (\n\n) follows its opening sentence, and each
    /// of the first two numbered rules ends with a single \n.
    /// </summary>
    private Dictionary<TranslateText.TranslateKey, string> uiDictionary = new Dictionary<TranslateText.TranslateKey, string>()
            {
            {TranslateText.TranslateKey.Chat, "Chatovať"},
            {TranslateText.TranslateKey.PleaseDraw, "Prosím nakreslite:"},
            {TranslateText.TranslateKey.WaitPlayers, "~Čaká sa na ostatných hráčov~"},
            {TranslateText.TranslateKey.WhatIsThis, "Čo to je?"},
            {TranslateText.TranslateKey.DoesItMatch, "Zhoduje sa to?"},
            {TranslateText.TranslateKey.ItIsMatched, "Je to zhoda!"},
            {TranslateText.TranslateKey.Music, "Hudba"},
            {TranslateText.TranslateKey.Sound, "Zvuky"},
            {TranslateText.TranslateKey.PleaseChooseWord, "Prosím vyberte si slovo ktoré chcete nakresliť:"},
            {TranslateText.TranslateKey.SaveScreenshot, "Snímka obrazovky bola uložená!"},
            {TranslateText.TranslateKey.ChooseFavouriteDrawing, "Vyberte si svoju obľúbenú kresbu!"},
            {TranslateText.TranslateKey.Title, "Kresli a Hádaj"},
            {TranslateText.TranslateKey.NumRounds, "Kolá:"},
            {TranslateText.TranslateKey.CustomWords, "Vlastné slová:"},
            {TranslateText.TranslateKey.Settings, "Nastavenia"},
            {TranslateText.TranslateKey.ChainLength, "Dĺžka reťazca"},
            {TranslateText.TranslateKey.ThreeShades, "Povoliť tri odtiene"},
            {TranslateText.TranslateKey.ThickBrush, "Povoliť hrubý štetec"},
            {TranslateText.TranslateKey.FastMode, "Rýchly Mód"},
            {TranslateText.TranslateKey.Resolution, "Rozlíšenie"},
            {TranslateText.TranslateKey.FullScreen, "Celá obrazovka"},
            {TranslateText.TranslateKey.Clear, "Vymazať"},
            {TranslateText.TranslateKey.Load, "Načítať"},
            {TranslateText.TranslateKey.Save, "Uložiť"},
            {TranslateText.TranslateKey.Delete, "Odstrániť"},
            {TranslateText.TranslateKey.Publish, "Zverejniť"},
            {TranslateText.TranslateKey.Words, "Slová"},
            {TranslateText.TranslateKey.Topic, "Téma"},
            {TranslateText.TranslateKey.Language, "Jazyk"},
            {TranslateText.TranslateKey.Description, "Popis"},
            {TranslateText.TranslateKey.ReallyClearAll, "Naozaj chcete vymazať všetky polia?"},
            {TranslateText.TranslateKey.FileSaved, "Súbor bol uložený."},
            {TranslateText.TranslateKey.FileSaveError, "Pri ukladaní súboru sa vyskytla chyba."},
            {TranslateText.TranslateKey.ReallyDeleteFile, "Naozaj to chcete odstrániť?"},
            {TranslateText.TranslateKey.ViewAgreement, "Zobraziť Dohodu"},
            {TranslateText.TranslateKey.Proceed, "Pokračovať?"},
            {TranslateText.TranslateKey.SteamInfo, "Odošlite vašu sadu slov do Steam dielne a zdieľajte ju s hráčmi po celom svete!\n\n"+
            "1. Prosím ubezpečte sa že posielate dobré zoznamy slov ;-)\n"+
            "2. Prosím neposielajte duplikáty.\n"+
            "3. Odoslaním tejto položky súhlasíte so zmluvnými podmienkami dielne:"},
            {TranslateText.TranslateKey.ReallyExit, "Naozaj chcete odísť? Neuložené zmeny sa stratia!"},
            {TranslateText.TranslateKey.MoreFiles, "Viac?"},
            {TranslateText.TranslateKey.MeetOthers, "Zoznámte sa s ostatnými, s ktorými si môžete zahrať!"},
            {TranslateText.TranslateKey.PleaseVoteOnSettings, "Prosím hlasujte o nastaveniach hry:"},
            {TranslateText.TranslateKey.Vote, "Hlasovať"},
            {TranslateText.TranslateKey.PleaseConfigureSettings, "Prosím nakonfigurujte nastavenia hry:"},
            {TranslateText.TranslateKey.Configure, "Hrací Mód"},
            {TranslateText.TranslateKey.Update, "Aktualizovať"},
            {TranslateText.TranslateKey.ProceedUpdate, "Chcete aktualizovať položku vašej dielne?"},
            {TranslateText.TranslateKey.Updated, "Položka vašej dielne bola aktualizovaná!"},
      };

    public override string UICouldNotConnectToGameserver => "Nepodarilo sa pripojiť k hernému serveru.";
    public override string UICouldNotConnectToMatchmaking => "Pripojenie k dohadzovaciemu serveru zlyhalo.";
    public override string UILeaveLobbyFirst => "Prosím opustite aktuálnu miestnosť pred pripojením sa k novej.";
    public override string UIPleaseWait => "Prosím čakajte.";
    public override string UIExitLobby => "Naozaj chcete opustiť miestnosť?";
    public override string UIDisconnected => "Pripojenie k serveru bolo prerušené.";
    /// <summary>
    /// Returned with its {0} marker still in place, because nothing here formats it; passing it
    /// through String.Format with 3 gives "Hra začína za 3..".
    /// </summary>
    public override string UIGameStartingIn => "Hra začína za {0}..";
    public override string ReallyQuit => "Naozaj chcete skončiť?";
    public override string HonorableMentions => "Čestné Uznania";
    public override string RunnerUp => "Druhé Miesto";
    public override string Victors => "Víťaz!";
    public override string FinalRound => "Záverečné kolo!";

    /// <summary>
    /// Takes only the current round and reads the total from GlobalVars.RoundCount at call time, so
    /// the denominator follows that value whenever it changes. Round 2 with RoundCount 6 yields
    /// "Kolo 2/6". Because round is a byte, the number shown is limited to 0–255.
    /// </summary>
    public override string Round(byte round)
    {
        return String.Format("Kolo {0}/{1}", round, GlobalVars.RoundCount);
    }

    public override string PleaseDraw => "Pripravte sa na kreslenie!";
    public override string PleaseGuess => "Pripravte sa na hádanie!";

    /// <summary>
    /// Puts the nickname in front of the fixed phrase; if nick is null, C# concatenation treats it
    /// as empty, so the text would start with a space.
    /// </summary>
    public override string FavouriteDrawing(string nick)
    {
        return nick + " si myslí, že najlepšou kresbou je:";
    }
    /// <summary>
    /// Returns the field itself rather than a copy, so a caller that edits the returned dictionary
    /// changes this instance's labels.
    /// </summary>
    public override Dictionary<TranslateText.TranslateKey, string> UIDictionary => uiDictionary;
    /// <summary>
    /// Nickname first, then the verb: "P1" gives "P1 sa pripojil.", and UILeftLobby below follows
    /// the same pattern.
    /// </summary>
    public override string UIJoinedLobby(string nick)
    {
        return nick + " sa pripojil.";
    }
    public override string UILeftLobby(string nick)
    {
        return nick + " odišiel.";
    }
    /// <summary>
    /// The neighbour's name is appended after a fixed prefix, as in GivingTo below; "P2" gives
    /// "Prijímam od P2".
    /// </summary>
    public override string ReceivingFrom(string leftNeighbour)
    {
        return "Prijímam od " + leftNeighbour;
    }

    public override string GivingTo(string rightNeighbour)
    {
        return "Dávam " + rightNeighbour;
    }
    /// <summary>
    /// Formats the byte count in front of the phrase, so 4 gives "4 zostávajúcich v rade"; the
    /// wording does not change with the number.
    /// </summary>
    public override string TurnsRemaining(byte turnsRemaining)
    {
        return String.Format("{0} zostávajúcich v rade", turnsRemaining);
    }

    public override string GuessPlayer(string guessNick)
    {
        return guessNick + " hádal:";
    }
    public override string NoGuessSubmitted(string guessNick)
    {
        return guessNick + " nič neuhádol! Nové slovo:";
    }

    /// <summary>
    /// Unlike the other nickname methods, this one joins two inputs: "P1" and "dom" give "P1
    /// nakreslil: dom".
    /// </summary>
    public override string DrawPlayer(string drawNick, string word)
    {
        return drawNick + " nakreslil: "+ word;
    }
    /// <summary>
    /// The int count is formatted into the label, so 120 gives "Počet Slov: 120".
    /// </summary>
    public override string EditorWordCount(int words)
    {
        return String.Format("Počet Slov: {0}", words);
    }

    public override string EditorUploadFailed => "Položku sa nepodarilo nahrať do dielne.";
    public override string EditorUploadSuccess => "Položka bola úspešne nahraná! Ďakujeme!";

    /// <summary>
    /// The code is appended unchanged after the prefix, so any casing or spacing in it is shown
    /// exactly as passed.
    /// </summary>
    public override string LobbyCode(string code)
    {
        return "Lobby Code: " + code;
    }

    /// <summary>
    /// Inserts the seconds value into the sentence, so 45 gives "Máte 45 sekúnd na kreslenie.".
    /// </summary>
    public override string VoteBoxTime(int seconds)
    {
        return String.Format("Máte {0} sekúnd na kreslenie.", seconds);
    }
    /// <summary>
    /// Fixed descriptions of the colour options; the shade and colour counts are written into the
    /// text rather than taken from parameters.
    /// </summary>
    public override string SingleColor => "Hráči môžu kresliť iba vo svojej vlastnej farbe.";
	public override string ToneColor => "Hráči môžu kresliť v 3 odtieňoch svojej farby.";
	public override string MultiColor => "Hráči môžu kresliť v 8 rôznych farbách.";
	public override string Easy => "Ľahká";
	public override string Normal => "Normálna";
	public override string Difficult => "Ťažká";
	public override string VeryDifficult => "Veľmi ťažká";
	public override string JustOnePen => "Iba jedno pero.";
	public override string MultipleBrushes => "Dodatočný hrubý štetec.";
	public override string NormalMode => "Normálny Mód.";
	public override string InvisibleMode => "Vaše kresby sa stanú neviditeľnými!";
	/// <summary>
	/// Labels for the three screenshot-saving choices: none, own and all.
	/// </summary>
	public override string SaveNoScreenshots => "None";
	public override string SaveOwnScreenshots => "Own";
	public override string SaveAllScreenshots => "All";
	public override string NoLobbyFound => "No open lobby could be found! Do you want to start your own public lobby?";
	/// <summary>
	/// A tilde marks the figure as approximate, so 10 gives "~ 10 mins".
	/// </summary>
	public override string Minutes(int time)
	{
		return string.Format("~ {0} mins",time);
	}
	/// <summary>
	/// Both point messages insert the score unchanged: 25 gives "Guess for 25 points!" here and
	/// "You will get 25 points!" in YouWillPoints.
	/// </summary>
	public override string YouCanPoints(int currentScore)
	{
		return string.Format("Guess for {0} points!",currentScore);
	}
	public override string YouWillPoints(int currentScore)
	{
		return string.Format("You will get {0} points!",currentScore);
	}
	public override string PlayerGuessedIt(string nick)
	{
		return nick+" guessed it!";
	}
	/// <summary>
	/// The byte count goes first, so 3 gives "3 players remaining".
	/// </summary>
	public override string PlayersRemaining(byte playersRem)
	{
		return string.Format("{0} players remaining",playersRem);
	}
	public override string PlayerTurn(string currentNick)
	{
		return currentNick+"'s turn";
	}
	/// <summary>
	/// playerString is placed between two line breaks, so it sits on its own line or lines between
	/// the heading and the waiting notice. A multi-line list passes through unchanged.
	/// </summary>
	public override string PlayersDisconnected(string playerString)
	{
		return "Players have disconnected:\n"+playerString+"\nWaiting for reconnect..";
	}
	/// <summary>
	/// The message splits into two lines at \n; attempt 2 yields "Disconnected. Trying to
	/// reconnect" above "Attempt 2".
	/// </summary>
	public override string TryReconnect(int attempt)
	{
		return string.Format("Disconnected. Trying to reconnect\nAttempt {0}",attempt);
	}
	public override string ReconnectWelcomeBack(string nick)
	{
		return "Welcome back, "+nick+"!";
	}
	
	/// <summary>
	/// Appends the possessive suffix directly to personalName, so "P1" gives "P1's game".
	/// </summary>
	public override string PossessiveGame(string personalName)
	{
		return personalName+"'s game";
	}

	public override string DefaultWordlist => "Default words";
	public override string RGBColorMode => "Players can draw in all colors.";
	/// <summary>
	/// The nickname ends the sentence with no punctuation after it.
	/// </summary>
	public override string PleaseTypeNeighbourWord(string nick)
	{
		return "Type a good word for "+nick;
	}
}
