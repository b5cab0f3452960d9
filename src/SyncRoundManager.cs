/*
 * Runs the server side of the synchronous drawing game. Players register until every connected
 * lobby player has joined or a 7-second timer fires, and then rounds begin. Each major round
 * shuffles the online players into RemainingPlayers, and each turn takes one of them as caller,
 * who picks or types a word while the others send chat guesses. Payouts fall with each correct
 * guesser and with a bonus that drops every 10 seconds. A turn ends on timeout, when every guesser
 * is correct or when the caller leaves, and the next turn follows 5 seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mirror;
using UnityEngine;

public class SyncRoundManager : RoundManager
{
    /// <summary>
    /// Assigned in Awake, giving other code a static handle to this manager.
    /// </summary>
    public static SyncRoundManager Instance;

    /// <summary>
    /// Whether players can still Join.
    /// </summary>
    bool WaitForConnect;

    /// <summary>
    /// Starts at 1, but StartGame resets it to 0 before the first NextMajorRound increments it, so
    /// the first round is numbered 1.
    /// </summary>
    uint MajorRound = 1;

    #region Sync Vars

    /// <summary>
    /// All registered players, connected or not. Entries are removed on disconnect and replaced on
    /// reconnect.
    /// </summary>
    List<SyncDGPlayer> Players;
    /// <summary>
    /// Players still due to be caller in this major round, in shuffled order. The current caller
    /// has already been removed.
    /// </summary>
    List<SyncDGPlayer> RemainingPlayers;
    /// <summary>
    /// Guessers who got the word this turn. It is rebuilt empty at each turn and feeds both score
    /// formulas.
    /// </summary>
    List<SyncDGPlayer> CorrectPlayers;
    SyncDGPlayer CurrentCaller;

    string[] WordChoices;
    /// <summary>
    /// Null until the caller chooses. Reconnect handling reads null as a turn still in word
    /// selection.
    /// </summary>
    string ChosenWord;

    /// <summary>
    /// Extra points for guessers, counted down from 6 to 0 by ReduceTimeBonus, one step every 10
    /// seconds.
    /// </summary>
    int TimeBonus = 6;

    /// <summary>
    /// Set once this turn's scores are evaluated: the word is revealed and the next turn waits.
    /// </summary>
    bool Evaluated;

    #endregion

    public List<SyncDGPlayer> OnlinePlayers
    {
        // A player counts as online while its server-side connection object exists.
        get => Players.Where(x => x.connectionToClient != null).ToList();
    }

    List<SyncDGPlayer> CurrentGuessers
    {
        get => OnlinePlayers.Where(x => x != CurrentCaller).ToList();
    }

    /// <summary>
    /// The caller earns nothing if nobody guessed, else 3 plus one per correct guesser. For
    /// example, 2 correct guessers give the caller 5.
    /// </summary>
    int CurrentScoreCaller
    {
        get => CorrectPlayers.Count > 0 ? 3 + CorrectPlayers.Count : 0;
    }

    /// <summary>
    /// Guesser payout is online count minus correct guessers so far, plus 1, plus the time bonus;
    /// the online count includes the caller. With 5 online, nobody correct and bonus 4, the first
    /// correct guesser gets 5 - 0 + 1 + 4 = 10, and the next gets 9.
    /// </summary>
    int CurrentScorePlayer
    {
        get => OnlinePlayers.Count - CorrectPlayers.Count + 1 + TimeBonus;
    }

    /// <summary>
    /// Includes players whose connection is gone but who have not been removed.
    /// </summary>
    protected override int CurrentRegisteredPlayers => Players.Count;

    #region Entry Start

    private void Awake()
    {
        Instance = this;
        WaitForConnect = true;
        Players = new List<SyncDGPlayer>();
    }

    public override void OnStartServer()
    {
        //7 seconds are given to any player to reconnect
        Invoke(nameof(WaitForConnectTimeout), 7);
    }

    void WaitForConnectTimeout()
    {
        // Starts only if registration has not already started the game, so a full lobby and the
        // timer cannot both start it.
        if (WaitForConnect)
        {
            StartGame();
        }
    }

    public override void RegisterPlayer(DGPlayer gp)
    {
        SyncDGPlayer p = gp as SyncDGPlayer;

        //Server swapped to sync mode during lobby reset
        if (!WaitForConnect)
        {
            // Once the game has started, new registrations are refused by dropping the connection.
            p.connectionToClient.Disconnect();
            return;
        }

        Players.Add(p);

        // Sync up all players
        foreach (SyncDGPlayer player in OnlinePlayers)
            player.RpcSetPlayerConnected(player.Color, player.Avatar, player.Nick);

        // Starts once every lobby player that still has a connection has registered. For example,
        // 4 connected lobby players start the game when the fourth registers.
        if (Players.Count == LobbyPlayerInfo.Players.SecondTypes.Where(x => x.connectionToClient != null).Count())
        {
            // With too few players, unless low-player starts are allowed, clients are told and
            // everyone returns to the lobby instead of starting.
            if (Players.Count < GlobalVars.MIN_PLAYERS && !Lobby.LowPlayerStartAllowed)
            {
                Debug.Log("Not enough players registered in sync mode. Shutting down.");
                
                RpcNotEnoughPlayers();
                EndingScreen.ReturnLobby();
                return;
            }

            StartGame();
        }
    }

    /// <summary>
    /// Restores a reconnected player mid-game. It swaps the new object in for the old one, then
    /// sends round info, scores, correct guessers, caller prompts, all strokes, the timer and the
    /// word length to the new connection only.
    /// </summary>
    public override void OnReintegratePlayer(DGPlayer newPlayer, DGPlayer oldPlayer)
    {
        SyncDGPlayer newSPlayer = newPlayer as SyncDGPlayer;
        SyncDGPlayer oldSPlayer = oldPlayer as SyncDGPlayer;

        // The new object must replace the old one in each list so that turn order, correct-guesser
        // checks and caller identity keep working. The object cast makes the caller check a
        // reference comparison, bypassing any overloaded == on the player type.
        Players.Replace(oldSPlayer, newSPlayer);
        RemainingPlayers.Replace(oldSPlayer, newSPlayer);
        CorrectPlayers.Replace(oldSPlayer, newSPlayer);
        if ((object)CurrentCaller == oldSPlayer) CurrentCaller = newSPlayer;
        newSPlayer.IsDrawing = oldSPlayer.IsDrawing;

        //Sync basic info
        var piInfo = OnlinePlayers.Where(x => x != CurrentCaller).Select(x => x.AsPNI()).ToArray();
        // RemainingPlayers.Count + 1 is sent because NextTurn sends the count before removing the
        // caller, so this matches what the other players received.
        newSPlayer.TargetSetRoundInfo(newSPlayer.connectionToClient, (byte)(RemainingPlayers.Count + 1), (byte)MajorRound, (byte)GlobalVars.RoundCount,
            CurrentCaller.Nick, BrushOptions.GameTimeMode, piInfo, false);

        SyncPossibleScores();

        //Sync correct guessers
        foreach (var cg in CorrectPlayers)
        {
            // Each correct guesser is announced again, and the returning player gets the own-guess
            // message if it is among them.
            if (newSPlayer == cg)
                newSPlayer.TargetOwnGuessCorrect(newSPlayer.connectionToClient, cg.SteamID.m_SteamID);
            else
                newSPlayer.TargetGuessedCorrectly(newSPlayer.connectionToClient, cg.SteamID.m_SteamID);
        }

        //If this is caller they need to make choice/draw still and see chat
        if (CurrentCaller == newSPlayer)
        {
            // A null word means the caller was still choosing, so the prompt or word list is sent
            // again. Otherwise drawing resumes from the elapsed time on the server's local player
            // timer.
            if (ChosenWord == null)
            {
                if (GameModeSwitcher.PersistentAllowSyncPlayerWords)
                {
                    CurrentCaller.TargetOpenWordChoicePrompt(CurrentCaller.connectionToClient);
                }
                else
                {
                    CurrentCaller.TargetSendInitialWords(CurrentCaller.connectionToClient, WordChoices.ToArray());
                }
            }
            else 
                CurrentCaller.TargetStartDrawing(CurrentCaller.connectionToClient, ChosenWord, SyncDGPlayer.SyncLocalPlayer.Timer.Passed);
        }

        //Guessers get everything
        foreach (var line in SyncDGPlayer.SyncLocalPlayer.DrawModule.CreatePoints())
        {
            // Strokes are replayed from the server's own draw module in the caller's colour.
            newSPlayer.TargetAddLine(newSPlayer.connectionToClient, line, CurrentCaller.Color);
        }

        // The timer resumes from the server's elapsed time, together with the current brush
        // settings.
        newSPlayer.TargetSyncTimer(newSPlayer.connectionToClient, SyncDGPlayer.SyncLocalPlayer.Timer.Passed, BrushOptions.CreateBrushOptionStruct());

        if (ChosenWord != null)
        {
            // Guessers learn only the trimmed word length, sent as a byte.
            newSPlayer.TargetSetWordInfo(newSPlayer.connectionToClient, (byte)ChosenWord.Trim().Length);
        }
    }

    void StartGame()
    {
        Debug.Log("Starting Sync Mode");

        // Player info is broadcast in Players order as three parallel arrays of id, nick and
        // colour.
        RpcSetPlayerInfo(Players.Select(x => x.SteamID.m_SteamID).ToArray(),
            Players.Select(x => x.Nick).ToArray(), Players.Select(x => x.Color).ToArray());

        WaitForConnect = false;
        // Reset to 0 so that NextMajorRound's increment makes the first round 1 and its end check
        // compares against completed rounds.
        MajorRound = 0;
        NextMajorRound();
    }

    #endregion

    #region Main Game Loop

    protected override void InitGame()
    {
        StartGame();
    }

    void NextMajorRound()
    {
        // RoundCount rounds are played. With RoundCount 3, the calls raise MajorRound to 1, 2 and
        // 3, and the fourth call ends the game.
        if (MajorRound == GlobalVars.RoundCount)
        {
            EndGame();
            return;
        }

        MajorRound++;
        // Only players online at the start of the round are queued, and each queued player gets
        // one caller turn.
        RemainingPlayers = OnlinePlayers.ToList();
        RemainingPlayers.Shuffle();
        NextTurn();
    }

    void NextTurn()
    {
        ChosenWord = null;
        Evaluated = false;

        // An exhausted list rolls into the next major round, which refills it and calls back here.
        if (RemainingPlayers.Count == 0)
        {
            NextMajorRound();
            return;
        }

        CurrentCaller = RemainingPlayers[0];
        CorrectPlayers = new List<SyncDGPlayer>();

        var piInfo = OnlinePlayers.Where(x => x != CurrentCaller).Select(x => x.AsPNI()).ToArray();
        foreach (SyncDGPlayer p in OnlinePlayers)
        {
            p.IsDrawing = false;
            // The count is sent before the caller is removed below, so it includes the current
            // turn.
            p.TargetSetRoundInfo(p.connectionToClient, (byte)RemainingPlayers.Count, (byte)MajorRound, (byte)GlobalVars.RoundCount,
                CurrentCaller.Nick, BrushOptions.GameTimeMode, piInfo, true);
        }

        RemainingPlayers.RemoveAt(0);
        WordChoices = WordLoader.GetWords(1, 3)[0];

        // The bonus countdown and the draw timeout both run as coroutines. EvaluateScores stops
        // all coroutines, which ends both when a turn finishes early.
        StartCoroutine(ReduceTimeBonus());
        SyncPossibleScores();
        // EvaluateScores fires after DRAW_TIME seconds unless the turn ends first.
        StartCoroutine(WaitThenDo(GlobalVars.DRAW_TIME, EvaluateScores));

        if (GameModeSwitcher.PersistentAllowSyncPlayerWords)
        {
            CurrentCaller.TargetOpenWordChoicePrompt(CurrentCaller.connectionToClient);
        }
        else
        {
            CurrentCaller.TargetSendInitialWords(CurrentCaller.connectionToClient, WordChoices.ToArray());
        }            
    }

    /// <summary>
    /// Resets the bonus to 6 and lowers it by one every 10 seconds, pushing new payouts each time.
    /// After 60 seconds it reaches 0 and stops.
    /// </summary>
    IEnumerator ReduceTimeBonus(){
        TimeBonus = 6;
        while(TimeBonus > 0){
            yield return new WaitForSeconds(10f);
            TimeBonus--;
            
            SyncPossibleScores();
        }
    }

    public override void ReceiveWordChoice(DGPlayer p, byte idx)
    {
        SyncDGPlayer player = p as SyncDGPlayer;

        // A choice is accepted only from the current caller, only once per turn and only for an
        // index within the offered words.
        if (player != CurrentCaller)
        {
            Debug.Log("ReceiveWord called by non-caller player!");
            return;
        }

        if (ChosenWord != null)
        {
            Debug.Log("ReceiveWord called even though ChosenWord is set!");
            return;
        }

        if (WordChoices == null || idx >= WordChoices.Length)
        {
            Debug.Log("ReceiveWord called with an invalid word index!");
            return;
        }

        ChosenWord = WordChoices[idx];

        //send result for guessers
        foreach (SyncDGPlayer guesser in CurrentGuessers)
        {
            guesser.TargetSetWordInfo(guesser.connectionToClient, (byte)ChosenWord.Trim().Length);
        }

        //send result for drawer
        player.IsDrawing = true;
        // An elapsed time of 0 starts the caller's drawing timer fresh.
        player.TargetStartDrawing(player.connectionToClient, ChosenWord, 0);
    }

    public override void ReceiveWordChoice(DGPlayer p, string word)
    {
        SyncDGPlayer player = p as SyncDGPlayer;

        if (player != CurrentCaller)
        {
            Debug.Log("ReceiveWord called by non-caller player!");
            return;
        }

        if (ChosenWord != null)
        {
            Debug.Log("ReceiveWord called even though ChosenWord is set!");
            return;
        }

        // A blank typed word falls back to the first offered word through the index overload.
        if (string.IsNullOrWhiteSpace(word))
        {
            ReceiveWordChoice(p, 0);
            return;
        }

        ChosenWord = word;

        //send result for guessers
        foreach (SyncDGPlayer guesser in CurrentGuessers)
        {
            guesser.TargetSetWordInfo(guesser.connectionToClient, (byte)ChosenWord.Trim().Length);
        }

        //send result for drawer
        player.IsDrawing = true;
        player.TargetStartDrawing(player.connectionToClient, ChosenWord, 0);
    }

    public void ReceiveGuess(SyncDGPlayer p, string guess)
    {
        // The guess is filtered first, so every later display and comparison uses the filtered
        // text.
        guess = SteamChinaFilter.FilterChat(p.SteamID, guess);

        // While a disconnect prompt is up, guesses are shown to everyone as hidden chat and never
        // scored.
        if (ReconnectManager.DisconnectPromptDisplayed){
            foreach(SyncDGPlayer guesser in OnlinePlayers){
                guesser.TargetDisplayGuess(guesser.connectionToClient, p.Nick, guess, true);
            }            
            return;
        }

        // Players who already guessed right chat only among themselves and the caller, so the
        // others do not see the word.
        if (CorrectPlayers.Contains(p))
        {
            CurrentCaller.TargetDisplayGuess(CurrentCaller.connectionToClient, p.Nick, guess, true);
            foreach (SyncDGPlayer correctPlayer in CorrectPlayers)
                correctPlayer.TargetDisplayGuess(correctPlayer.connectionToClient, p.Nick, guess, true);
        }
        else
        {
            if (p == CurrentCaller)
            {
                Debug.Log("Current Caller can not guess!");
                return;
            }

            // Comparison ignores case and surrounding spaces; once the word is revealed a guess is
            // only chat. The score is taken before the guesser is added, so the order of these
            // steps sets the payout.
            if (ChosenWord != null && !Evaluated && guess.Trim().ToLower() == ChosenWord.Trim().ToLower())
            {
                //Good job!
                
                p.Score += CurrentScorePlayer;

                CorrectPlayers.Add(p);

                // Payouts shrink after this addition, so everyone is sent the new values.
                SyncPossibleScores();

                    
                foreach (SyncDGPlayer guesser in OnlinePlayers)
                {
                    if (guesser == p)
                        guesser.TargetOwnGuessCorrect(guesser.connectionToClient, p.SteamID.m_SteamID);
                    else
                        guesser.TargetGuessedCorrectly(guesser.connectionToClient, p.SteamID.m_SteamID);
                }

                // The turn ends early when every online non-caller has guessed right.
                if (CurrentGuessers.All(CorrectPlayers.Contains))
                {
                    EvaluateScores();
                }
            }
            else
            {
                // Wrong guesses, and any guess before a word is chosen or after the reveal, are
                // shown to all as plain chat.
                foreach (SyncDGPlayer guesser in OnlinePlayers)
                    guesser.TargetDisplayGuess(guesser.connectionToClient, p.Nick, guess, false);
            }
        }
    }

    void EvaluateScores()
    {
        // Stopping all coroutines cancels the pending draw timeout and the bonus countdown, so
        // neither fires after an early end.
        StopAllCoroutines();
        Evaluated = true;

        // The caller is paid once, based on how many guessers were correct at this point.
        CurrentCaller.Score += CurrentScoreCaller;

        foreach (SyncDGPlayer guesser in OnlinePlayers)
            guesser.TargetRevealWord(guesser.connectionToClient, ChosenWord);

        // The word stays revealed for five seconds before the next turn. This coroutine is not
        // cancelled because it starts after the stop.
        StartCoroutine(WaitThenDo(5f, NextTurn));
    }

    void SyncPossibleScores()
    {
        foreach (SyncDGPlayer guesser in OnlinePlayers)
        {
            // The caller is sent its own pending payout with the flag true, and guessers are sent
            // the current per-guess payout.
            if (guesser == CurrentCaller)
                guesser.TargetSetPossiblePoints(guesser.connectionToClient, CurrentScoreCaller, true);
            else
                guesser.TargetSetPossiblePoints(guesser.connectionToClient, CurrentScorePlayer, false);
        }
    }

    IEnumerator WaitThenDo(float wait, Action then)
    {
        yield return new WaitForSeconds(wait);
        then();
    }

    #endregion

    #region Player Disconnect Reconcile

    /// <summary>
    /// Set when the ending begins, so disconnects during the ending screen are ignored.
    /// </summary>
    bool isEnding;
    public void InvokePlayerWaitReconnect(NetworkConnection conn)
    {
        //client closed connection
        if (isEnding)
            return;
        
        // SingleOrDefault gives null when no player matches and throws if more than one matches.
        SyncDGPlayer gamePlayer = Players.Where(x => x.connectionToClient == conn).SingleOrDefault();
        LobbyPlayerInfo lobbyPlayer = LobbyPlayerInfo.Players.SecondTypes.Where(x => x.connectionToClient == conn).SingleOrDefault();

        //Game has not started yet
        if (WaitForConnect)
        {
            // Before the game starts, a dropped player is removed from both the game and lobby
            // lists at once.
            Debug.Log("Game has not started yet, this can not be reconciled.");
            RemovePlayerFromGame(gamePlayer);
            RemoveLobbyPlayer(lobbyPlayer);
        }
        else
        {
            if (gamePlayer != null)
            {
                //No warning required
                if (!ReconnectManager.InformPlayerDisconnectFromServer(gamePlayer))
                {
                    InformPlayerDisconnect(gamePlayer);
                }
                else
                {
                    //Warning required, other players need their screens darkened
                    foreach (var p in OnlinePlayers)
                    {
                        if (p != gamePlayer && p != SyncDGPlayer.SyncLocalPlayer) //gamePlayer and master client are handled separately
                            p.TargetSetWaitDisconnect(p.connectionToClient, ReconnectManager.GetCurrentDisconnectedPlayers());
                    }
                }
            }
            else
            {
                Debug.Log("An unknown player disconnected while the game is running. Something went very wrong.");
            }
        }
    }

    void RemovePlayerFromGame(SyncDGPlayer p)
    {
        // RemainingPlayers is null until the first major round starts, hence the null-conditional.
        RemainingPlayers?.Remove(p);
        Players.Remove(p);
    }

    public void InformPlayerDisconnect(DGPlayer player)
    {
        // Notify everybody that player left

        if (player is SyncDGPlayer p)
        {
            RpcDisconnected(p.Nick, p.SteamID.m_SteamID);

            RemovePlayerFromGame(p);
        }

        // After removal, too few players sends everyone back to the lobby. Otherwise a departing
        // caller whose turn is not yet evaluated ends that turn at once so play moves on.
        if (Players.Count < GlobalVars.MIN_PLAYERS && !Lobby.LowPlayerStartAllowed)
        {
            //Not enough players for game to continue
            RpcNotEnoughPlayers();
            EndingScreen.ReturnLobby();
            return;
        }
        else if (CurrentCaller == player && !Evaluated)
            EvaluateScores();
    }

    #endregion

    #region End

    void EndGame()
    {
        isEnding = true;

        List<EndingScreen.EndingPlayerInfo> info = new List<EndingScreen.EndingPlayerInfo>();
        // Final scores are cast to short for the trophy field.
        foreach (SyncDGPlayer p in Players)
            info.Add(new EndingScreen.EndingPlayerInfo() { Nick = p.Nick, Color = p.Color, Type = p.Avatar, Trophies = (short)p.Score });
        
        RpcSendEnding(info.ToArray());
    }

    [ClientRpc] void RpcSendEnding(EndingScreen.EndingPlayerInfo[] epi)
    {
        // Runs on each client: it stops the timer and music and hides every child of the local
        // player before showing the results.
        SyncDGPlayer.SyncLocalPlayer.Timer.Deactivate();
        SyncDGPlayer.SyncLocalPlayer.BGMSource.Stop();

        foreach (Transform tf in SyncDGPlayer.SyncLocalPlayer.transform)
            tf.gameObject.SetActive(false);

        EndingScreen.SetUp(epi, true);
    }

    #endregion

    #region Helpers

    protected override void OnRpcDisconnected(string nick, ulong id)
    {
        // Client side: posts a leave message, drops the id from the info panel and marks it
        // disconnected in the player list.
        SyncDGPlayer.SyncLocalPlayer.GuessModule.ReceiveSystemCall(Localisation.Active.UILeftLobby(nick));
        SyncDGPlayer.SyncLocalPlayer.InfoSection.RemoveId(id);

        IngamePlayerList.CurrentList.InformDisconnect(id);
    }

    protected override void OnRpcReconnected(string nick)
    {
        SyncDGPlayer.SyncLocalPlayer.GuessModule.ReceiveSystemCall(Localisation.Active.ReconnectWelcomeBack(nick));
    }

    #endregion
}
