/*
 * Defines the set of messages every language must supply, as abstract getters and formatting
 * methods, together with static state that tracks which language is in use. SetLanguage saves the
 * choice to Unity's PlayerPrefs, builds a fresh subclass instance for it into Active, records
 * ActiveLanguage and then tells each registered TranslateText observer to refresh. Callers read
 * text through Active, so SetLanguage must have run before any message is requested.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base class of objects holding all text messages necessary to display
/// what is supposed to be displayed to the user. Every message is stored
/// depending on what is the culture preferred by the user.
/// </summary>
public abstract class Localisation
{
	/// <summary>
	/// Backed by a byte and numbered from 0 in declaration order, English 0 through TChinese 10;
	/// SetLanguage saves that number, so reordering or inserting members would change which
	/// language a saved value stands for.
	/// </summary>
	public enum Language : byte
	{
		English,
		German,
		SChinese,
		Japanese,
		French,
		Spanish,
        Korean,
        Russian,
        Slovak,
        Italian,
        TChinese
	}
	/// <summary>
	/// Assigned by SetLanguage only after Active has been replaced; before any assignment it holds
	/// the default 0, English, while Active is still null.
	/// </summary>
	public static Language ActiveLanguage;

	public abstract string Minutes(int time);
	public abstract string LobbyCode(string code);
	public abstract string Round(byte round);

	public abstract string UICouldNotConnectToGameserver { get; }
	public abstract string UICouldNotConnectToMatchmaking { get; }
	public abstract string UILeaveLobbyFirst { get; }
	public abstract string PlayersDisconnected(string playerString);
	public abstract string UIPleaseWait { get; }
	public abstract string UIDisconnected { get; }
	public abstract string UIExitLobby { get; }
	public abstract string UIGameStartingIn { get; }
	public abstract string PleaseDraw { get; }
	public abstract string PleaseGuess { get; }
    public abstract Dictionary<TranslateText.TranslateKey, string> UIDictionary { get; }

    public abstract string HonorableMentions { get; }
	public abstract string RunnerUp { get; }
	public abstract string Victors { get; }
	public abstract string ReallyQuit { get; }
    public abstract string FinalRound { get; }

    public abstract string UIJoinedLobby(string name);
	public abstract string UILeftLobby(string name);

	public abstract string ReceivingFrom(string leftNeighbour);
	public abstract string GivingTo(string rightNeighbour);

	public abstract string TurnsRemaining(byte turnsRemaining);
	public abstract string GuessPlayer(string guessNick);
	public abstract string DrawPlayer(string drawNick, string lastWord);
	public abstract string NoGuessSubmitted(string guessNick);

	public abstract string FavouriteDrawing(string nick);

	public abstract string EditorWordCount(int words);
    public abstract string EditorUploadFailed { get; }
    public abstract string EditorUploadSuccess { get; }

    public abstract string VoteBoxTime(int seconds);

    public abstract string SingleColor { get; }
    public abstract string ToneColor { get; }
    public abstract string MultiColor { get; }
    public abstract string Easy { get; }
    public abstract string Normal { get; }
    public abstract string Difficult { get; }
    public abstract string VeryDifficult { get; }
    public abstract string JustOnePen { get; }
    public abstract string MultipleBrushes { get; }
    public abstract string NormalMode { get; }
    public abstract string InvisibleMode { get; }
    public abstract string SaveOwnScreenshots { get; }
    public abstract string SaveAllScreenshots { get; }
    public abstract string SaveNoScreenshots { get; }
    public abstract string NoLobbyFound { get; }
    public abstract string YouCanPoints(int currentScore);
    public abstract string YouWillPoints(int currentScore);
    public abstract string PlayerGuessedIt(string nick);
    public abstract string PlayerTurn(string currentNick);
    public abstract string PlayersRemaining(byte playersRem);
    public abstract string TryReconnect(int attempt);
    public abstract string ReconnectWelcomeBack(string nick);
    public abstract string PossessiveGame(string personalName);

    public abstract string DefaultWordlist { get; }
    public abstract string RGBColorMode { get; }

    public abstract string PleaseTypeNeighbourWord(string nick);

    /// <summary>
    /// SetLanguage walks this shared static list on every change, skipping null entries without
    /// removing them. Adding or removing entries from inside an observer's callback during that
    /// walk would make the List enumerator throw InvalidOperationException.
    /// </summary>
    public static List<TranslateText> TranslationObservers = new List<TranslateText>();
    /// <summary>
    /// Only SetLanguage can assign this; it stays null until the first call.
    /// </summary>
    public static Localisation Active { get; private set; }

    public static void SetLanguage(Language language)
	{
		// The language is saved as its byte value under the "Language" key before the switch runs,
		// so a value with no matching case is still written even though the method then throws.
		PlayerPrefs.SetInt("Language", (byte)language);
		// Each call creates a new instance, even for the language already active, so a
		// Localisation reference held from before keeps its old text.
		switch (language)
		{
			case Language.English:
				Active = new EnglishLocalisation(); break;
			case Language.German:
				Active = new GermanLocalisation(); break;
			case Language.SChinese:
				Active = new SimplifiedChineseLocalisation(); break;
			case Language.Japanese:
				Active = new JapaneseLocalisation(); break;
            case Language.French:
                Active = new FrenchLocalisation(); break;
            case Language.Spanish:
                Active = new SpanishLocalisation(); break;
            case Language.Korean:
                Active = new KoreanLocalisation(); break;
            case Language.Russian:
                Active = new RussianLocalisation(); break;
            case Language.Slovak:
                Active = new SlovakLocalisation(); break;
            case Language.Italian:
                Active = new ItalianLocalisation(); break;
            case Language.TChinese:
                Active = new TraditionalChineseLocalisation(); break;
            // Reached only for a value cast into Language that names none of its members, since
            // each of the eleven declared members has a case.
            default:
				throw new NotImplementedException();
		}
		// Set after the switch, so it changes only once a localisation object has been created.
		ActiveLanguage = language;
		foreach (var item in TranslationObservers)
		{
			if (item != null)
			{
				// Observers run after both Active and ActiveLanguage are updated, so they read the
				// new language when refreshing.
				item.InformLanguageChanged();
			}
		}
	}
}
