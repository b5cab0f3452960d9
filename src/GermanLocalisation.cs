/*
 * Supplies the game's interface text in German. It overrides the same Localisation members as the
 * French class and fills the same TranslateText.TranslateKey entries in the same order, though its
 * members are declared in a different sequence. Fixed messages are returned as literals, and the
 * parameterised members build their text by concatenation or string.Format. The dictionary is
 * created once in the constructor and returned by UIDictionary. Only Round reads a value from
 * outside the class, namely GlobalVars.RoundCount on each call.
 */
using System.Collections.Generic;

/// <summary>
/// Every override here must match a virtual or abstract member of Localisation. A member added to
/// the base as abstract has to be implemented here as well as in the French class.
/// </summary>
public class GermanLocalisation : Localisation
{
	/// <summary>
	/// The label table. It is assigned only in the constructor body and never reassigned, so it is
	/// null during base-class construction and is the same instance on every later read.
	/// </summary>
	private Dictionary<TranslateText.TranslateKey, string> uiDictionary;
	
	/// <summary>
	/// These connection notices take no arguments and give back the same literal on every read.
	/// </summary>
	public override string UICouldNotConnectToGameserver { get { return "Verbindung zum Spielserver fehlgeschlagen."; } }
	public override string UICouldNotConnectToMatchmaking { get { return "Matchmaking nicht erreichbar."; } }
	public override string UILeaveLobbyFirst { get { return "Bitte verlasse die aktuelle Lobby, bevor du einer neuen beitrittst."; } }
	/// <summary>
	/// The text ends in two dots rather than an ellipsis character.
	/// </summary>
	public override string UIPleaseWait { get { return "Einen Moment bitte.."; } }
	
	/// <summary>
	/// The embedded \n breaks the question over two lines wherever it is shown.
	/// </summary>
	public override string UIExitLobby {get{ return "Möchtest du die Lobby\nwirklich verlassen?";}}
	
	public override string UIDisconnected { get { return "Verbindung zum Server verloren."; } }
	
	/// <summary>
	/// UIJoinedLobby and UILeftLobby put the nick first. A null nick leaves only the suffix, with
	/// its leading space.
	/// </summary>
	public override string UIJoinedLobby(string nick){return nick + " ist beigetreten.";}
	public override string UILeftLobby(string nick){return nick + " hat das Spiel verlassen.";} 
	
	/// <summary>
	/// Unlike the French text, the neighbour's name comes first here. For "A" this gives "A gibt an
	/// dich".
	/// </summary>
	public override string ReceivingFrom(string leftNeighbour){return leftNeighbour + " gibt an dich";}
	/// <summary>
	/// GivingTo puts the name last, so the two neighbour messages read in opposite word order.
	/// </summary>
	public override string GivingTo(string rightNeighbour){return "Du gibst an " + rightNeighbour;}
	
	/// <summary>
	/// Because the parameter is a byte, it is limited to 0 to 255. For example, 3 gives "Noch 3
	/// Züge".
	/// </summary>
	public override string TurnsRemaining(byte turnsRemaining){return string.Format("Noch {0} Züge",turnsRemaining);}
	
	/// <summary>
	/// Nothing follows the colon, so whatever is shown next supplies its own spacing.
	/// </summary>
	public override string GuessPlayer(string guessNick){return guessNick + " riet:";}
	public override string NoGuessSubmitted(string guessNick){return guessNick + " hat nichts geraten! Neues Wort:";}
	/// <summary>
	/// For drawNick "A" and word "Haus" this gives "A zeichnete: Haus". The word is appended
	/// unchanged.
	/// </summary>
	public override string DrawPlayer(string drawNick, string word){return drawNick + " zeichnete: " + word;}
	
	public override string ReallyQuit {get{return "Willst du das Spiel wirklich verlassen?";}}
	public override string FinalRound {get{return "Letzte Runde!";}}
	/// <summary>
	/// RoundCount is read at call time. Round 2 of 5 gives "Runde 2/5", and a round past RoundCount
	/// prints as it is, for example "Runde 6/5".
	/// </summary>
	public override string Round(byte round){return string.Format("Runde {0}/{1}",round,GlobalVars.RoundCount);}

	/// <summary>
	/// This property is separate from the TranslateKey.PleaseDraw dictionary entry "Bitte
	/// zeichne:", and each can change without affecting the other.
	/// </summary>
	public override string PleaseDraw {get{return "Bereit zu zeichnen?";}}
	public override string PleaseGuess {get{return "Bereit zu raten?";}}
	/// <summary>
	/// These ending-screen titles take no arguments and do not vary with the number of winners.
	/// </summary>
	public override string HonorableMentions {get{return "Sieger der Herzen";}}
	public override string RunnerUp {get{return "Vizemeister";}}
	public override string Victors {get{return "Die glorreichen Sieger";}}
	
	/// <summary>
	/// Returned with its {0} placeholder intact. Nothing here substitutes the countdown value.
	/// </summary>
	public override string UIGameStartingIn {get{ return "Spielstart in {0}..";}}
	
	/// <summary>
	/// Appends "s" directly to the nick with no apostrophe, so "Anna" gives "Annas
	/// Lieblings-Zeichnung:". A null nick leaves "s Lieblings-Zeichnung:".
	/// </summary>
	public override string FavouriteDrawing(string nick){return nick+ "s Lieblings-Zeichnung:";}

	/// <summary>
	/// Returns the field itself rather than a copy, so a change made through the returned reference
	/// is seen by every later reader.
	/// </summary>
	public override Dictionary<TranslateText.TranslateKey,string> UIDictionary {get{return uiDictionary; } }
	
	//=== Editor ===
	
	public override string EditorWordCount(int words){return string.Format("Wörter: {0}",words);}
	/// <summary>
	/// This is the failure message for a word list upload; the success text below is the only other
	/// outcome, and neither carries an error detail.
	/// </summary>
	public override string EditorUploadFailed{get{return "Die Wortliste konnt nicht in den Workshop geladen werden.";}}
	public override string EditorUploadSuccess{get{return "Die Wortliste wurde hochgeladen! Vielen Dank!";}}
	
	//=== Custom Matches ===
	
	public override string LobbyCode(string code){return "Raumcode: " + code;}
	
	//=== VoteBox ===
	
	public override string VoteBoxTime(int seconds){return string.Format("Du hast {0} Sekunden um zu zeichnen.",seconds);}
	
	//=== Settings - Color, Skin, SaveScreenshot ===
	
	public override string SingleColor {get{return "Du kannst in deiner Farbe malen.";}}
	/// <summary>
	/// The 3 and the 8 are literals in the text and are not read from any setting.
	/// </summary>
	public override string ToneColor {get{return "Du kannst in 3 Tönungen deiner Farbe malen.";}}
	public override string MultiColor {get{return "Du kannst 8 Farben nutzen.";}}
	
	/// <summary>
	/// The difficulty labels are single words, or two words for VeryDifficult, with no punctuation.
	/// </summary>
	public override string Easy {get{return "Leicht";}}
	
	public override string Normal {get{return "Normal";}}
	
	public override string Difficult {get{return "Schwer";}}
	
	public override string VeryDifficult {get{return "Sehr schwer";}}
	
	/// <summary>
	/// JustOnePen through InvisibleMode are short sentences ending in punctuation.
	/// </summary>
	public override string JustOnePen{get{return "Nur ein Stift.";}}
	
	public override string MultipleBrushes {get{return "Mehrere Pinsel.";}}
	
	public override string NormalMode {get{return "Normaler Modus.";}}
	
	public override string InvisibleMode {get{return "Deine Zeichnungen werden unsichtbar!";}}
	
	/// <summary>
	/// The three screenshot-saving choices read as none, own and all.
	/// </summary>
	public override string SaveNoScreenshots{get{return "Keine";}}
	public override string SaveOwnScreenshots{get{return "Eigene";}}
	public override string SaveAllScreenshots{get{return "Alle";}}
	
	//=== Matchmaking ===
	
	public override string NoLobbyFound{get{return "Kein Raum gefunden! Möchtest du einen eigenen öffentlichen Raum starten?";}}
	
	/// <summary>
	/// A time of 5 gives "~ 5 mins", the same template as in the French class.
	/// </summary>
	public override string Minutes(int time){return string.Format("~ {0} mins",time);}
	
	/// <summary>
	/// With 50, YouCanPoints gives "Errate das Wort, erhalte 50 Punkte!" and YouWillPoints gives
	/// "Du bekommst 50 Punkte!".
	/// </summary>
	public override string YouCanPoints(int currentScore){return string.Format("Errate das Wort, erhalte {0} Punkte!",currentScore);}
	
	public override string YouWillPoints(int currentScore){return string.Format("Du bekommst {0} Punkte!",currentScore);}
	
	/// <summary>
	/// Because the parameter is a byte, it cannot be negative. For example, 4 gives "Noch 4
	/// Spieler".
	/// </summary>
	public override string PlayersRemaining(byte playersRem){return string.Format("Noch {0} Spieler",playersRem);}
	
	/// <summary>
	/// Uses the same bare "s" suffix as FavouriteDrawing, so "Anna" gives "Annas Zug".
	/// </summary>
	public override string PlayerTurn(string currentNick) {return currentNick+"s Zug";}
	
	/// <summary>
	/// A null nick gives " hat richtig geraten!", with a leading space.
	/// </summary>
	public override string PlayerGuessedIt(string nick){return nick + " hat richtig geraten!";}
	
	
	//=== Reconnect ===
	
	public override string PlayersDisconnected(string playerString){return "Spieler sind disconnected:\n" + playerString +"\nWarte auf Reconnect..";}
	
	/// <summary>
	/// The \n splits the text over two lines. Attempt 2 gives a second line that reads "Versuch
	/// #2".
	/// </summary>
	public override string TryReconnect(int attempt){return string.Format("Verbindungsabriss. Versuche neu zu verbinden..\nVersuch #{0}",attempt);}
	
	/// <summary>
	/// Concatenation turns a null nick into an empty string, which gives "Willkommen zurück, !".
	/// </summary>
	public override string ReconnectWelcomeBack(string nick){return "Willkommen zurück, "+nick+"!";}
	
	//=== Default Wordlists ===
	
	public override string PossessiveGame(string personalName){return personalName+"s Spiel";}
	
	/// <summary>
	/// DefaultWordlist is fixed, while PossessiveGame above adds the "s" suffix to a name.
	/// </summary>
	public override string DefaultWordlist{get{return "Standardwörter";}}
	
	//=== RGB ===
	public override string RGBColorMode {get{return "Du kannst alle Farben nutzen.";}}
	
	//=== Custom Word Shop ===
	
	public override string PleaseTypeNeighbourWord(string nick){return "Gib "+nick+" ein gutes Wort:";}
	
	/// <summary>
	/// The collection initializer adds each pair with Add, so a repeated key throws
	/// ArgumentException during construction. Keys missing from the list are simply absent from the
	/// dictionary.
	/// </summary>
	public GermanLocalisation()
	{
		// The SteamInfo value is four literals joined with + into one string, with \n\n after the
		// first line and \n between the numbered points.
		uiDictionary= 
			new Dictionary<TranslateText.TranslateKey,string>
		{
			{TranslateText.TranslateKey.Chat,"Chat"},
			{TranslateText.TranslateKey.PleaseDraw,"Bitte zeichne:"},
			{TranslateText.TranslateKey.WaitPlayers,"~Warte auf andere Spieler~"},
			{TranslateText.TranslateKey.WhatIsThis,"Was ist das?"},
			{TranslateText.TranslateKey.DoesItMatch,"Ist das das Gleiche?"},
			{TranslateText.TranslateKey.ItIsMatched,"Es passt!"},
			{TranslateText.TranslateKey.Music,"Musik"},
			{TranslateText.TranslateKey.Sound,"Sounds"},
			{TranslateText.TranslateKey.PleaseChooseWord,"Bitte wähle das Wort, das du zeichnen willst:"},
			{TranslateText.TranslateKey.SaveScreenshot,"Screenshot gespeichert!"},
			{TranslateText.TranslateKey.ChooseFavouriteDrawing,"Wähle deine Lieblings-Zeichnung!"},
			{TranslateText.TranslateKey.Title,"Draw&Guess"},
			{TranslateText.TranslateKey.NumRounds,"Runden:"},
			{TranslateText.TranslateKey.CustomWords,"Eigene Wortliste:"}, 
			{TranslateText.TranslateKey.Settings,"Einstellungen"},
			{TranslateText.TranslateKey.ChainLength,"Max. Kettenlänge"},	
			{TranslateText.TranslateKey.ThreeShades,"Erlaube drei Farbnuancen"},
			{TranslateText.TranslateKey.ThickBrush,"Erlaube dicken Pinsel"},
			{TranslateText.TranslateKey.FastMode,"Schneller Modus"},
			{TranslateText.TranslateKey.Resolution,"Auflösung"},
			{TranslateText.TranslateKey.FullScreen,"Vollbild"},
			{TranslateText.TranslateKey.Clear,"Neu"},
			{TranslateText.TranslateKey.Load,"Laden"},
			{TranslateText.TranslateKey.Save,"Speichern"},
			{TranslateText.TranslateKey.Delete,"Löschen"},
			{TranslateText.TranslateKey.Publish,"Veröffentlichen"},
			{TranslateText.TranslateKey.Words,"Wörter"},
			{TranslateText.TranslateKey.Topic,"Thema"},
			{TranslateText.TranslateKey.Language,"Sprache"},
			{TranslateText.TranslateKey.Description,"Beschreibung"},
			{TranslateText.TranslateKey.ReallyClearAll,"Willst du wirklich alle Felder löschen?"},
			{TranslateText.TranslateKey.FileSaved,"Wortliste wurde gespeichert!"},
			{TranslateText.TranslateKey.FileSaveError,"Es gab einen Fehler beim Speichern."},
			{TranslateText.TranslateKey.ReallyDeleteFile,"Willst du diese Datei wirklich löschen?"},
			{TranslateText.TranslateKey.ViewAgreement,"Vereinbarung anzeigen"},
			{TranslateText.TranslateKey.Proceed,"Fortfahren?"},
			{TranslateText.TranslateKey.SteamInfo,"Reiche deine Wortliste in den Steam Workshop ein und teile sie mit aller Welt!\n\n"+ 
									"1. Bitte reiche nur gute Listen ein ;-)\n"+ 
									"2. Bitte reiche keine Duplikate ein.\n"+ 
									"3. Bitte erkläre dich mit der Steam Vereinbarung einverstanden:"},
			{TranslateText.TranslateKey.ReallyExit,"Willst du wirklich gehen? Ungespeicherte Änderungen werden verloren gehen!"}, 
			{TranslateText.TranslateKey.MoreFiles,"Mehr?"},
			{TranslateText.TranslateKey.MeetOthers,"Finde Mitspieler!"}, 
			{TranslateText.TranslateKey.PleaseVoteOnSettings,"Bitte stimme über den Spielmodus ab:"},
			{TranslateText.TranslateKey.Vote,"Abstimmen"},
			{TranslateText.TranslateKey.PleaseConfigureSettings,"Bitte konfiguriere den Spielmodus:"}, 
			{TranslateText.TranslateKey.Configure,"Modus"},
			{TranslateText.TranslateKey.Update,"Update"},
			{TranslateText.TranslateKey.ProceedUpdate,"Willst du dein Workshop-Item updaten?"}, 
			{TranslateText.TranslateKey.Updated,"Dein Workshop-Item wurde geupdated!"},
			{TranslateText.TranslateKey.CopiedClipboard,"Code in Zwischenablage kopiert!"},
			{TranslateText.TranslateKey.EnterRoomCode,"Raumcode benutzen:"}, 
			{TranslateText.TranslateKey.InvalidRoomCode,"Ungültiger Raumcode!"},
			{TranslateText.TranslateKey.AutoSaveScreenshot,"Zeichnungen speichern"},
			{TranslateText.TranslateKey.SureYouWantToSubmit,"Willst du wirklich ~nichts~ raten?"},
			{TranslateText.TranslateKey.Host,"Hosten"},
			{TranslateText.TranslateKey.Join,"Beitreten"},
			{TranslateText.TranslateKey.Public,"Öffentlich"},
			{TranslateText.TranslateKey.Private,"Privat"},
			{TranslateText.TranslateKey.RoomCode,"Raumcode"},
			{TranslateText.TranslateKey.SyncModeHint,"(2 - 16 Spieler)\n\nEin Spieler zeichnet ein Wort. Die Anderen versuchen es so schnell wie möglich zu raten! Umso schneller das Wort erraten wird, umso mehr Punkte!"}, 
			{TranslateText.TranslateKey.ChainModeHint,"(4 - 16 Spieler)\n\nFlaschenpost mit Zeichnungen: Jeder Spieler zeichnet und rät abwechselnd das Wort oder die Zeichung seines Vorgängers. Wenn das Wort am Ende noch richtig ist, gibt es Punkte!"},
			{TranslateText.TranslateKey.Guess, "Rate!"},
			{TranslateText.TranslateKey.HostHasPaused, "Der Host hat das Spiel pausiert."},
			{TranslateText.TranslateKey.NotEnoughPlayers, "Nicht genug Spieler, um das Spiel fortzusetzen."},
			{TranslateText.TranslateKey.TheWordWas, "Das Wort war.."},
			{TranslateText.TranslateKey.AllowVoting, "Spielmodus abstimmen"},
			{TranslateText.TranslateKey.QuitForGood, "Beenden"},
			{TranslateText.TranslateKey.ReturnToLobby, "Zurück zur Lobby"},
			{TranslateText.TranslateKey.PleaseTypeOwnWord, "Welches Wort willst du zeichnen?"},
			{TranslateText.TranslateKey.GetRandomWord, "Zufälliges, anderes Wort zeichnen."},
			{TranslateText.TranslateKey.DoYouWantThisWord, "Willst du dieses Wort zeichnen?"},
			{TranslateText.TranslateKey.RejectGivenWord, "Dieses Wort ablehnen und ein zufälliges Wort zeichnen."},
			{TranslateText.TranslateKey.ShowMyWordlists, "Zeige Wortlisten öffentlich"},
			{TranslateText.TranslateKey.OwnersWordList, "Wortlisten der Lobby"},
			{TranslateText.TranslateKey.AllowPlayerWords, "Spielerwörter zulassen"},
			{TranslateText.TranslateKey.PlayersCanChooseChain, "(Spieler können für Nachbarn Wörter vorschlagen)"},
			{TranslateText.TranslateKey.PlayersCanChooseSync, "(Spieler können eigene Wörter vorschlagen)"},
		};
	}
}
