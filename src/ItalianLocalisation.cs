/*
 * Supplies the Italian text for the strings the user interface asks a Localisation for, by
 * overriding its members. Fixed labels come in two forms. One is a dictionary keyed by
 * TranslateText.TranslateKey, built once in the constructor and handed out whole by UIDictionary.
 * The other is a set of overridden properties that return string literals. Messages that carry
 * runtime values are methods that put a nickname, count or code into the sentence by concatenation
 * or string.Format, and Round also reads GlobalVars.RoundCount when it is called. No member
 * changes state after construction, so once the object exists its members can be called in any
 * order.
 */
using System.Collections.Generic;

public class ItalianLocalisation : Localisation {
    /// <summary>
    /// Assigned only in the constructor and returned by reference from UIDictionary. Every reader
    /// therefore shares this one instance for the object's lifetime, and a change made through one
    /// caller is seen by all later readers.
    /// </summary>
    private Dictionary<TranslateText.TranslateKey, string> uiDictionary;

    public ItalianLocalisation() {
        // The collection initializer calls Add once per pair, so a key listed twice would throw
        // ArgumentException during construction instead of overwriting. Each key appears once
        // here. A TranslateKey value with no line here simply has no entry, and what that causes
        // depends on how the caller reads the table.
        uiDictionary = new Dictionary<TranslateText.TranslateKey, string>
        {
            { TranslateText.TranslateKey.Chat, "Chat" },
            { TranslateText.TranslateKey.PleaseDraw, "Disegna questo:" },
            { TranslateText.TranslateKey.WaitPlayers, "~In attesa di altri giocatori~" },
            { TranslateText.TranslateKey.WhatIsThis, "Cos'è?" },
            { TranslateText.TranslateKey.DoesItMatch, "Corrisponde?" },
            { TranslateText.TranslateKey.ItIsMatched, "Corrisponde!" },
            { TranslateText.TranslateKey.Music, "Musica" },
            { TranslateText.TranslateKey.Sound, "Suoni" },
            { TranslateText.TranslateKey.PleaseChooseWord, "Scegli la parola che vuoi disegnare:" },
            { TranslateText.TranslateKey.SaveScreenshot, "Screenshot salvato!" },
            { TranslateText.TranslateKey.ChooseFavouriteDrawing, "Scegli il tuo disegno preferito!" },
            { TranslateText.TranslateKey.Title, "Draw&Guess" },
            { TranslateText.TranslateKey.NumRounds, "Round:" },
            { TranslateText.TranslateKey.CustomWords, "Parole personalizzate:" },
            { TranslateText.TranslateKey.Settings, "Impostazioni" },
            { TranslateText.TranslateKey.ChainLength, "Lunghezza della catena" },
            { TranslateText.TranslateKey.ThreeShades, "Consenti tre sfumature" },
            { TranslateText.TranslateKey.ThickBrush, "Consenti pennello spesso" },
            { TranslateText.TranslateKey.FastMode, "Modalità veloce" },
            { TranslateText.TranslateKey.Resolution, "Risoluzione" },
            { TranslateText.TranslateKey.FullScreen, "Full-screen" },
            { TranslateText.TranslateKey.Clear, "Clear" },
            { TranslateText.TranslateKey.Load, "Carica" },
            { TranslateText.TranslateKey.Save, "Salva" },
            { TranslateText.TranslateKey.Delete, "Cancella" },
            { TranslateText.TranslateKey.Publish, "Pubblica" },
            { TranslateText.TranslateKey.Words, "Parole" },
            { TranslateText.TranslateKey.Topic, "Argomento" },
            { TranslateText.TranslateKey.Language, "Lingua" },
            { TranslateText.TranslateKey.Description, "Descrizione" },
            { TranslateText.TranslateKey.ReallyClearAll, "Vuoi davvero cancellare tutti i campi?" },
            { TranslateText.TranslateKey.FileSaved, "File salvato." },
            { TranslateText.TranslateKey.FileSaveError, "Si è verificato un errore durante il salvataggio del file." },
            { TranslateText.TranslateKey.ReallyDeleteFile, "Vuoi davvero cancellarlo?" },
            { TranslateText.TranslateKey.ViewAgreement, "Visualizza accordi" },
            { TranslateText.TranslateKey.Proceed, "Procedere?" },
            { TranslateText.TranslateKey.SteamInfo, "Invia il tuo set di parole al workshop di Steam e condividilo con giocatori di tutto il mondo! \n \n1. Si prega di fare attenzione a inviare elenchi di buone parole; -) \n 2. Si prega di non inviare duplicati. \n3. Inviando questo articolo, accetti i termini di servizio del workshop:" },
            { TranslateText.TranslateKey.ReallyExit, "Vuoi davvero andartene? Le modifiche non salvate andranno perse! " },
            { TranslateText.TranslateKey.MoreFiles, "Vuoi vederne ancora?" },
            { TranslateText.TranslateKey.MeetOthers, "Incontra altre persone con cui giocare!" },
            { TranslateText.TranslateKey.PleaseVoteOnSettings, "Vota le impostazioni di gioco:" },
            { TranslateText.TranslateKey.Vote, "Vota" },
            { TranslateText.TranslateKey.PleaseConfigureSettings, "Configura le impostazioni del gioco:" },
            { TranslateText.TranslateKey.Configure, "Modalità gioco" },
            { TranslateText.TranslateKey.Update, "Aggiornamento" },
            { TranslateText.TranslateKey.ProceedUpdate, "Vuoi aggiornare il tuo articolo dal workshop?" },
            { TranslateText.TranslateKey.Updated, "Il tuo articolo del workshop è stato aggiornato!" },
            { TranslateText.TranslateKey.CopiedClipboard, "Codice copiato!" },
            { TranslateText.TranslateKey.EnterRoomCode, "Usa il codice della stanza:" },
            { TranslateText.TranslateKey.InvalidRoomCode, "Codice della stanza non valido!" },
            { TranslateText.TranslateKey.AutoSaveScreenshot, "Auto-Salva i disegni" },
            { TranslateText.TranslateKey.SureYouWantToSubmit, "Sei sicuro di non voler inviare nulla?" },
            { TranslateText.TranslateKey.Host, "Host" },
            { TranslateText.TranslateKey.Join, "Unisciti" },
            { TranslateText.TranslateKey.Public, "Pubblica" },
            { TranslateText.TranslateKey.Private, "Privato" },
            { TranslateText.TranslateKey.RoomCode, "Codice stanza" },
            { TranslateText.TranslateKey.SyncModeHint, "(2 - 16 giocatori) \n\nUn giocatore disegna una parola. Gli altri cercano di indovinarla il più velocemente possibile! Più velocemente indovinano correttamente, più punti ottengono!" },
            { TranslateText.TranslateKey.ChainModeHint, "(4 - 16 giocatori) \n\n Ogni giocatore alterna tra indovinare ciò che il vicino ha disegnato e indovinare tra i suoi vicini. Se la tua parola è sempre la stessa alla fine dopo essere stata pescata da diverse persone, avrai il tuo punteggio!" },
            { TranslateText.TranslateKey.Guess, "Indovina!" },
            { TranslateText.TranslateKey.HostHasPaused, "L'host ha messo in pausa il gioco." },
            { TranslateText.TranslateKey.NotEnoughPlayers, "Giocatori non sufficienti per continuare il gioco." },
            { TranslateText.TranslateKey.TheWordWas, "La parola era .." },
            { TranslateText.TranslateKey.AllowVoting, "Permetti il voto in modalità game" },
            { TranslateText.TranslateKey.QuitForGood, "Esci" },
            { TranslateText.TranslateKey.ReturnToLobby, "Ritorna alla lobby" },
            { TranslateText.TranslateKey.PleaseTypeOwnWord, "Inserisci una buona parola da disegnare." },
            { TranslateText.TranslateKey.GetRandomWord, "Prendi una parola a caso." },
            { TranslateText.TranslateKey.DoYouWantThisWord, "Vuoi disegnare questa parola?" },
            { TranslateText.TranslateKey.RejectGivenWord, "Respingi questa parola e prendi al suo posto una parola a caso." },
            { TranslateText.TranslateKey.ShowMyWordlists, "Mostra la mia lista di parole" },
            { TranslateText.TranslateKey.OwnersWordList, "Lista parole del proprietario" },
            { TranslateText.TranslateKey.AllowPlayerWords, "Abilita parole del giocatore" },
            { TranslateText.TranslateKey.PlayersCanChooseChain, "(I giocatori possono scegliere le parole per i vicini)" },
            { TranslateText.TranslateKey.PlayersCanChooseSync, "(I giocatori possono scegliere le loro parole)" }
        };
    }

    /// <summary>
    /// UI Texts
    /// </summary>
    override public string UICouldNotConnectToGameserver {
        // Connection and lobby messages are plain literals with no formatting step, so they need
        // no braces or arguments.
        get { return "Impossibile connettersi al server di gioco."; }
    }
    override public string UICouldNotConnectToMatchmaking {
        get { return "Connessione ai server di matchmaking non riuscita."; }
    }
    override public string UILeaveLobbyFirst {
        get { return "Per favore, lascia la stanza attuale prima di entrare in una nuova."; }
    }
    override public string UIPleaseWait {
        get { return "Aspetta."; }
    }
    override public string UIExitLobby {
        // The embedded \n breaks the question over two lines wherever the text is rendered with
        // line breaks honoured.
        get { return "Vuoi davvero \n lasciare la stanza?"; }
    }
    override public string UIDisconnected {
        get { return "La connessione al server è stata persa."; }
    }
    override public string UIGameStartingIn {
        // This returns a composite-format template with {0} unfilled, unlike Round or Minutes,
        // which format their own values. The number must be supplied through string.Format where
        // the text is shown, so 5 gives "Il gioco comincia tra 5..". Shown as is, the literal {0}
        // would appear.
        get { return "Il gioco comincia tra {0}.."; }
    }

    // In Game
    override public string ReallyQuit {
        get { return "Vuoi davvero uscire?"; }
    }
    override public string HonorableMentions {
        get { return "Menzioni d'onore"; }
    }
    override public string RunnerUp {
        get { return "Secondo classificato"; }
    }
    override public string Victors {
        get { return "Il vincitore!"; }
    }
    override public string FinalRound {
        get { return "Round finale!"; }
    }
    override public string Round(byte round) {
        // GlobalVars.RoundCount is read on every call, so the total reflects its value at that
        // moment; round 2 with RoundCount 5 yields "Round 2/5". The byte parameter limits the
        // current round to 0–255.
        return string.Format("Round {0}/{1}", round, GlobalVars.RoundCount);
    }
    override public string PleaseDraw {
        get { return "Preparati a disegnare!"; }
    }
    override public string PleaseGuess {
        get { return "Prova a indovinare!"; }
    }
    override public string FavouriteDrawing(string nick) {
        // The nickname goes before the colon. A null nick becomes empty, because C# string
        // concatenation treats null as "", giving "Il disegno preferito di  :".
        return "Il disegno preferito di " + nick + " :";
    }
    /// <summary>
    /// UI Dictionary
    /// </summary>
    override public Dictionary<TranslateText.TranslateKey, string> UIDictionary {
        // Returns the field itself, not a copy, so every caller works on the table built in the
        // constructor.
        get { return uiDictionary; }
    }

    override public string UIJoinedLobby(string nick) {
        // Plain concatenation; "Player1" gives "Player1 si è unito.". UILeftLobby below follows
        // the same pattern.
        return nick + " si è unito.";
    }
    override public string UILeftLobby(string nick) {
        return nick + " è uscito.";
    }
    override public string ReceivingFrom(string leftNeighbour) {
        // ReceivingFrom and GivingTo only prefix the name they receive, so which neighbour is
        // meant depends entirely on the argument the caller passes.
        return "Riceve da " + leftNeighbour; }
    override public string GivingTo(string rightNeighbour) {
        return "Passa a " + rightNeighbour; }
    override public string TurnsRemaining(byte turnsRemaining) {
        // The byte count is put in by string.Format, so 3 gives "3 turni rimasti".
        return string.Format("{0} turni rimasti", turnsRemaining);
    }
    override public string GuessPlayer(string guessNick) {
        return guessNick + " ha indovinato:";
    }
    override public string NoGuessSubmitted(string guessNick) {
        // Ends with a colon and does not include the new word, unlike DrawPlayer, which appends
        // its word argument itself.
        return guessNick + " non ha indovinato niente! Nuova parola:";
    }
    override public string LobbyCode(string code) {
        return "Codice stanza: " + code;
    }
    override public string DrawPlayer(string drawNick, string word) {
        // Both arguments go into one sentence: "Player1" and "casa" give "Player1 ha disegnato:
        // casa".
        return drawNick + " ha disegnato: " + word;
    }
    override public string EditorWordCount(int words) {
        // An int count of 12 gives "Numero di parole: 12".
        return string.Format("Numero di parole: {0}", words);
    }
    override public string EditorUploadFailed {
        get { return "Non è stato possibile caricare l'elemento nel workshop."; }
    }
    override public string EditorUploadSuccess {
        get { return "L'articolo è stato caricato con successo! Grazie!"; }
    }
    override public string VoteBoxTime(int seconds)
    {
        // Passing 60 gives "Hai 60 secondi per disegnare.".
        return string.Format("Hai {0} secondi per disegnare.", seconds);
    }

    /// <summary>
    /// SingleColor, ToneColor and MultiColor, together with RGBColorMode further down, describe the
    /// colour options. The numbers 3 and 8 are written into the text rather than passed in, so they
    /// have to be edited here if those options change.
    /// </summary>
    override public string SingleColor
    {
        get { return "I giocatori possono disegnare solo nel proprio colore."; }
    }
    override public string ToneColor
    {
        get { return "I giocatori possono disegnare in 3 sfumature del loro colore."; }
    }
    override public string MultiColor
    {
        get { return "I giocatori possono disegnare in 8 colori diversi."; }
    }

    // Points
    override public string Easy
    {
        // Difficulty labels under the Points heading; Easy, Normal, Difficult and VeryDifficult
        // are all unformatted literals.
        get { return "Facile"; }
    }
    override public string Normal
    {
        get { return "Normale"; }
    }
    override public string Difficult
    {
        get { return "Difficile"; }
    }
    override public string VeryDifficult
    {
        get { return "Molto difficile"; }
    }

    // Brushes
    override public string JustOnePen
    {
        // Brush option labels, returned as literals.
        get { return "Solo una penna."; }
    }
    override public string MultipleBrushes
    {
        get { return "Pennelli multipli."; }
    }

    // Modes
    override public string NormalMode
    {
        // InvisibleMode is worded as an event message rather than a short label like NormalMode.
        get { return "Modalità normale."; }
    }
    override public string InvisibleMode
    {
        get { return "Il tuo disegno è diventato invisibile!"; }
    }

    // Screenshot
    override public string SaveNoScreenshots
    {
        // SaveNoScreenshots, SaveOwnScreenshots and SaveAllScreenshots give the three choices for
        // saving screenshots: none, own, all.
        get { return "Nessuno"; }
    }
    override public string SaveOwnScreenshots
    {
        get { return "Miei"; }
    }
    override public string SaveAllScreenshots
    {
        get { return "Tutti"; }
    }

    // Public
    override public string NoLobbyFound {
        // Combines a notice with a question; the text does not contain the answer options.
        get { return "Nessuna lobby aperta è stata trovata! Vuoi avviare la tua lobby pubblica?"; }
    }

    // Expected game time
    override public string Minutes(int time) {
        // The unit is written inline in the format string, so 15 gives "~ 15 mins".
        return string.Format("~ {0} mins", time);
    }

    // Label that says sync/chain mode + setting
    override public string YouCanPoints(int currentScore) {
        // YouCanPoints and YouWillPoints put the same int score into two different sentences: 40
        // gives "Puntata per 40 punti!" and "Riceverai 40 punti!".
        return string.Format("Puntata per {0} punti!", currentScore);
    }
    override public string YouWillPoints(int currentScore) {
        return string.Format("Riceverai {0} punti!", currentScore);
    }

    // On Top
    override public string PlayersRemaining(byte playersRem) {
        // The byte count 2 gives "2 giocatori rimasti".
        return string.Format("{0} giocatori rimasti", playersRem);
    }
    override public string PlayerTurn(string currentNick) {
        // Prefixes the nickname, so "Player1" gives "E’ il turno di Player1".
        return "E’ il turno di " + currentNick;
    }
    override public string PlayerGuessedIt(string nick) {
        return nick + " ha indovinato!";
    }
    override public string PlayersDisconnected(string playerString) {
        // playerString sits on its own line between two \n breaks, so several names already joined
        // by the caller fit in without changing the text around them.
        return "I giocatori si sono disconnessi:\n" + playerString + "\nIn attesa di riconnessione..";
    }
    override public string TryReconnect(int attempt) {
        // The attempt number follows a line break; 3 puts "Attempt #3" on the second line.
        return string.Format("Disconnesso. Stiamo cercando di riconnetterti\nAttempt #{0}", attempt);
    }
    override public string ReconnectWelcomeBack(string nick) {
        // The nickname sits between the greeting and "!", so "Player1" gives "Bentornato,
        // Player1!".
        return "Bentornato, " + nick + "!";
    }
    override public string PossessiveGame(string personalName) {
        // "Player1" gives "Gioco di Player1".
        return "Gioco di " + personalName;
    }

    // Editor custom words - hint
    override public string DefaultWordlist
    {
        // Label for the built-in word list in the custom-words editor.
        get { return "Parole standard"; }
    }
    override public string RGBColorMode
    {
        get { return "I giocatori possono disegnare con qualsiasi colore."; }
    }

    override public string PleaseTypeNeighbourWord(string nick)
    {
        // Names the neighbour the word is meant for: "Player2" gives "Inserisci una buona parola
        // per Player2".
        return "Inserisci una buona parola per " + nick;
    }


}
