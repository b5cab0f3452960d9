using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mirror;
using UnityEngine;

public class ChainRoundManager : RoundManager
{
	//uint that counts the current Major Round (each player having been first guesser once)
	private uint MajorRound = 1;
	//uint that represents the current position in a round of a major round
	private uint Turn;
	//uint that represents the total turns a player can add to his chain
	private uint TotalTurns;

	//the current state of the game
	private DGGameState State;

	//Every Player in a Round has a Dictionary Entry here. The Gameword hold the list of players they are by.
	private Dictionary<ChainDGPlayer, GameWord> GameChain;

	//List of players that submitted their current info. If all players submit, the next turn starts
	Dictionary<ChainDGPlayer, bool> PlayerSubmitted = new Dictionary<ChainDGPlayer, bool>();

	//Ordering of Players for turn assigning. Does not change while a major round ongoing, shuffles afterwards
	private Ring<ChainDGPlayer> PlayerOrder;

	//Protection against double ending
	private bool isEnding;

	/// <summary>
	/// Counts the current turn as remaining: with TotalTurns 4 and Turn 1 it shows 4, on the last
	/// turn 1, also when a drop has lowered TotalTurns below Turn.
	/// </summary>
	private byte TurnsRemainingDisplay => (byte)(Math.Max(TotalTurns, Turn) - Turn + 1);
	/// <summary>
	/// Also true when PlayerSubmitted is empty.
	/// </summary>
	private bool AllSubmitted => PlayerSubmitted.Values.All(x => x);
	protected override int CurrentRegisteredPlayers => PlayerSubmitted.Count;

	public bool ForceEnd;
	public EndingManager EndingManager;
	public static ChainRoundManager Instance;

	private void Awake()
	{
		Instance = this;
		this.State = DGGameState.WaitForConnect;
	}

	public override void OnStartServer()
	{
		Invoke("WaitForConnectTimeout", 15f);
	}

	/// <summary>
	/// Starts the game with whoever has registered if not everyone has arrived 15 seconds after
	/// server start.
	/// </summary>
	private void WaitForConnectTimeout()
	{
		if (this.State == DGGameState.WaitForConnect)
		{
			this.InitGame();
		}
	}


	public override void RegisterPlayer(DGPlayer gp)
	{
		Debug.Log($"Attempting to register player {gp.Nick} with SteamID {gp.SteamID.m_SteamID}");
		// Add to list of Playeres, set default values
		ChainDGPlayer chainPlayer = gp as ChainDGPlayer;

		// Players arriving after the game started are disconnected instead of registered.
		if (this.State != DGGameState.WaitForConnect)
		{
			Debug.Log("WaitForConnect is over, disconnecting..");
			chainPlayer.connectionToClient.Disconnect();
			return;
		}

		// Every registered player is announced again to all, so late joiners also learn about
		// earlier ones.
		PlayerSubmitted[chainPlayer] = false;
        foreach (var pi in PlayerSubmitted.Keys)
        {
            pi.RpcSetPlayerConnected(pi.Color, pi.Avatar, pi.Nick);
        }

		//when all players are registered
		if (CurrentRegisteredPlayers == LobbyPlayerInfo.Players.SecondTypes.Where(x => x.connectionToClient != null).Count())
		{
            if (CurrentRegisteredPlayers < GlobalVars.MIN_PLAYERS && !Lobby.LowPlayerStartAllowed)
            {
                Debug.Log("Not enough players registered in chain mode. Shutting down.");
                this.RpcNotEnoughPlayers();
                EndingScreen.ReturnLobby();
                return;
            }

            Debug.Log("All players arrived, starting");
			//then the initial Round begins with all players still being added
			InitGame();
		}

	}

	//handle player quitting and returning.
	public override void OnReintegratePlayer(DGPlayer newPlayer, DGPlayer oldPlayer)
	{
		ChainDGPlayer cdgnew = newPlayer as ChainDGPlayer;
		ChainDGPlayer cdgold = oldPlayer as ChainDGPlayer;

		//take over internal data
		PlayerSubmitted[cdgnew] = PlayerSubmitted[cdgold];
		PlayerSubmitted.Remove(cdgold);

		PlayerOrder.Replace(cdgold, cdgnew);
		GameChain[cdgnew] = GameChain[cdgold];
		GameChain.Remove(cdgold);

		foreach (var gc in GameChain.Keys)
		{
			GameChain[gc].RelinkPlayer(cdgold, cdgnew);
		}

		//whether the player has submitted for this round. if not, the Target RPCs below reflect that
		bool submitted = PlayerSubmitted[cdgnew];

		//resend all internal data
		ResyncNeighbours();
		Debug.Log($"State is {State}, Submitted: {submitted}");
		// Neighbours and turn info are sent before the state-specific resend so the client screen
		// has context.
		cdgnew.TargetSendInfo(cdgnew.connectionToClient, PlayerOrder.GetLeft(cdgnew, 1).Nick, PlayerOrder.GetRight(cdgnew, 1).Nick, TurnsRemainingDisplay, BrushOptions.CreateBrushOptionStruct());
		switch (State)
		{
			case DGGameState.ChoosingWord:
				if (submitted)
				{
					cdgnew.TargetOpenPleaseWait(cdgnew.connectionToClient);
				}
				else
				{
					if (GameModeSwitcher.PersistentAllowChainPlayerWords)
					{
						cdgnew.TargetOpenWordChoicePrompt(cdgnew.connectionToClient, PlayerOrder.GetRight(cdgnew, 1).Nick);
					}
					else
					{
						cdgnew.TargetSendInitialWords(cdgnew.connectionToClient, GameChain[cdgnew].InitialWordChoice, (byte)this.MajorRound);
					}
				}
				break;
			case DGGameState.Drawing:
				if (submitted)
				{
					cdgnew.TargetOpenPleaseWait(cdgnew.connectionToClient);
				}
				else
				{
					// Elapsed time is read from the host's local module timer so the rejoining
					// client resumes at the same point. The word is the one PrepareDrawing gives:
					// the last of the chain Turn-1 seats to the left (on turn 1 its own chain's word).
					cdgnew.TargetSendInitialWord(cdgnew.connectionToClient, GameChain[PlayerOrder.GetLeft(cdgnew, Turn - 1)].GetLastWord(), ChainDGPlayer.ChainLocalPlayer.DrawModule.timer.Passed);
				}
				break;
			case DGGameState.Guessing:
				if (submitted)
				{
					cdgnew.TargetOpenPleaseWait(cdgnew.connectionToClient);
				}
				else
				{
					// The picture comes from the chain of the player Turn-1 seats to the left, the
					// same lookup PrepareGuessing uses.
					cdgnew.TargetSendPictureForGuessing(cdgnew.connectionToClient, GameChain[PlayerOrder.GetLeft(cdgnew, Turn - 1)].GetLastPicture(), PlayerOrder.GetLeft(cdgnew, 1).Color, TurnsRemainingDisplay, ChainDGPlayer.ChainLocalPlayer.GuessModule.timer.Passed);
				}
				break;
			case DGGameState.DecidingAcceptWord:
				if (submitted)
				{
					cdgnew.TargetOpenPleaseWait(cdgnew.connectionToClient);
				}
				else
				{
					cdgnew.TargetSendWordOption(cdgnew.connectionToClient, GameChain[cdgnew].ProposedWord);
				}
				break;
			case DGGameState.RoundEnding:
				this.EndingManager.HandlePlayerReconnect(cdgold, cdgnew);
				break;
            default:
                break;
		}
	}

	protected override void InitGame()
	{
		Debug.Log("Starting Chain Mode");
		MajorRound = 1;
		PlayerOrder = new Ring<ChainDGPlayer>(PlayerSubmitted.Keys);
		PlayerOrder.Shuffle();
		RpcSetPlayerInfo(PlayerOrder.Data.Select(x => x.SteamID.m_SteamID).ToArray(), PlayerOrder.Data.Select(x => x.Nick).ToArray(), PlayerOrder.Data.Select(y => y.Color).ToArray());
		CreateInitialWords();
	}

	//called when player submitted drawing. Received on server side
	public void ReceiveDrawing(ChainDGPlayer player, List<DrawModule.LineInformation> lines)
	{
		if (this.State != DGGameState.Drawing)
		{
			Debug.Log($"Received drawing in invalid state, was {State}");
			return;
		}

		// A second drawing from the same player in one turn is ignored, but the AllSubmitted check
		// still runs.
		if (!this.PlayerSubmitted[player])
		{
			Debug.Log("Received drawing from player " + player.Nick);

			this.PlayerSubmitted[player] = true;
			this.SendSubmittedPlayerInfo();

			//get the player's part of the chain by decreasing the round by 1
			if (this.Turn == 1)
			{
				//mark down the drawing at its initiator
				this.GameChain[player].AddDrawing(player, lines);
			}
			else
			{
				//mark down the drawing at the one before whose word created it
				ChainDGPlayer wordProvider = this.PlayerOrder.GetLeft(player, this.Turn - 1);
				this.GameChain[wordProvider].AddDrawing(player, lines);
			}
		}

		//wait until all have drawn
		if (this.AllSubmitted)
		{
			Debug.Log("Every drawing received; continue");
			this.NextTurn();
		}
	}

	//Received on server, called by ingame player input
	public void ReceiveGuess(ChainDGPlayer player, string guess)
	{
		if (this.State == DGGameState.Guessing && !this.PlayerSubmitted[player])
		{
			this.PlayerSubmitted[player] = true;
			this.SendSubmittedPlayerInfo();

			if (this.Turn == 1)
			{
				//this shouldn't happen
				Debug.Log("Guess in invalid turn");
			}
			else
			{
				//When empty, send a random keyword
				bool autoguess = string.IsNullOrEmpty(guess.Trim());
				if (autoguess)
				{
					guess = WordLoader.GetWords(1, 1)[0][0];
				}

				ChainDGPlayer drawer = this.PlayerOrder.GetLeft(player, this.Turn - 1);

				this.GameChain[drawer].ForwardGuess(player, guess, autoguess);
			}
		}

		//all players in turn submitted
		if (this.AllSubmitted)
		{
			this.NextTurn();
		}
	}

	public void InvokePlayerWaitReconnect(NetworkConnection conn)
	{
		//when the game is ending and a player pressed return too slowly, ignore
		if (this.isEnding)
			return;

		// Both lookups may yield null when the connection is unknown to the game or the lobby.
		ChainDGPlayer gamePlayer = PlayerSubmitted.Keys.Where(x => x.connectionToClient == conn).SingleOrDefault();
		LobbyPlayerInfo lobbyPlayer = LobbyPlayerInfo.Players.SecondTypes.Where(x => x.connectionToClient == conn).SingleOrDefault();

		//For some reason a player disconnected before the game started
		if (State == DGGameState.WaitForConnect)
		{
			Debug.Log("Game has not started yet, this can not be reconciled.");
			if (gamePlayer != null)
			{
				this.RemovePlayerFromGame(gamePlayer);
			}
			RemoveLobbyPlayer(lobbyPlayer);
			return;
		}

		if (gamePlayer != null)
		{
			//informs every other player. Becomes the Game and the Lobby performing the Wait, which is then
			//sent to the lobby and the players again
			if (!ReconnectManager.InformPlayerDisconnectFromServer(gamePlayer))
			{
				this.InformPlayerDisconnect(gamePlayer);
				return;
			}

			foreach (ChainDGPlayer cdgp in PlayerSubmitted.Keys)
			{
				// The host's own player is skipped.
				if (cdgp != gamePlayer && cdgp != ChainDGPlayer.ChainLocalPlayer)
				{
					cdgp.TargetSetWaitDisconnect(cdgp.connectionToClient, ReconnectManager.GetCurrentDisconnectedPlayers());
				}
			}
		}
		else
		{

			Debug.Log("An unknown player disconnected while the game is running. Something went very wrong.");
			return;
		}
	}

	private void RemovePlayerFromGame(ChainDGPlayer p)
	{
		GameChain?.Remove(p);
		PlayerSubmitted.Remove(p);
		PlayerOrder?.Remove(p);
	}

	public void InformPlayerDisconnect(DGPlayer player)
	{
		ChainDGPlayer chainPlayer = player as ChainDGPlayer;

		//Only add chat message + simulate submit when the ChainDGPlayer was actually registered with the game.
		//With ChainRoundManager.RegisterPlayer, this is not garantueed to happen
		if (chainPlayer is not null)
		{
			this.RpcDisconnected(chainPlayer.Nick, chainPlayer.SteamID.m_SteamID);
			this.RemovePlayerFromGame(chainPlayer);
			// TotalTurns depends on the player count, so it is recomputed after removal.
			this.SetRemainingTurns(); //must update after player removal
		}

        // Below the minimum player count the game returns to the lobby.
        if (CurrentRegisteredPlayers < GlobalVars.MIN_PLAYERS && !Lobby.LowPlayerStartAllowed)
        {
            this.RpcNotEnoughPlayers();
            EndingScreen.ReturnLobby();
            return;
        }

        this.ResyncNeighbours();

		switch (this.State)
		{
			case DGGameState.ChoosingWord:
				//after the last player has chosen, it shall continue
				this.CheckReceiveWordChoiceProceed();
				break;
			case DGGameState.DecidingAcceptWord:
				this.CheckAcceptWordProceed();
				break;
			case DGGameState.Drawing:
				//remove last drawing as their picture will not be submitted
				this.RemoveLastDrawing();
				this.PrepareDrawing();
				break;
			case DGGameState.Guessing:
				//same as above
				this.RemoveLastGuess();
				//don't start if it's over
				this.PrepareGuessing();
				break;
			case DGGameState.RoundEnding:
				this.EndingManager.InformPlayerDisconnect(chainPlayer);
				break;
            default:
                break;
		}

	}

	public override void ReceiveWordChoice(DGPlayer p, byte idx)
	{
		if (this.State != DGGameState.ChoosingWord)
		{
			Debug.Log($"Received word index for invalid round state (was {State})");
			return;
		}

		Debug.Log($"Received word index {idx}");
		ChainDGPlayer dgp = p as ChainDGPlayer;

		//such that the same player doesn't get into the list twice or it gets added even though this client didn't exist
		if (!this.PlayerSubmitted[dgp] && this.GameChain.ContainsKey(dgp))
		{
			// The index comes from the client, so it is range-checked against the three offered
			// words.
			if (this.GameChain[dgp].InitialWordChoice == null || idx >= this.GameChain[dgp].InitialWordChoice.Length)
			{
				Debug.Log($"Received word index {idx} out of range for player {p.Nick}");
				return;
			}

			Debug.Log("Set word " + this.GameChain[dgp].InitialWordChoice[idx] + " for player " + p.Nick);

			this.PlayerSubmitted[dgp] = true;
			this.SendSubmittedPlayerInfo();

			//store which word the player has chosen
			this.GameChain[dgp].Word = GameChain[dgp].InitialWordChoice[idx];
		}

		this.CheckReceiveWordChoiceProceed();
	}

	public override void ReceiveWordChoice(DGPlayer dGPlayer, string s)
	{
		if (this.State != DGGameState.ChoosingWord)
		{
			Debug.Log($"Received word index for invalid round state (was {State})");
			return;
		}

		Debug.Log("Received word " + s);
		ChainDGPlayer dgp = dGPlayer as ChainDGPlayer;

		// A blank proposal falls back to the second offered word of the receiving player's chain.
		if (string.IsNullOrWhiteSpace(s))
		{
			s = this.GameChain[this.PlayerOrder.GetRight(dgp, 1)].InitialWordChoice[1];
		}

		//such that the same player doesn't get into the list twice or it gets added even though this client didn't exist
		if (!this.PlayerSubmitted[dgp] && this.GameChain.ContainsKey(dgp))
		{
			Debug.Log("Propose word " + s + " for player " + this.PlayerOrder.GetRight(dgp, 1).Nick);

			this.PlayerSubmitted[dgp] = true;
			this.SendSubmittedPlayerInfo();

			//store which word the player has proposed
			this.GameChain[this.PlayerOrder.GetRight(dgp, 1)].ProposedWord = s;
		}

		this.CheckReceiveWordChoiceProceed();
	}

	private void CheckReceiveWordChoiceProceed()
	{
		if (this.AllSubmitted)
		{
			if (GameModeSwitcher.PersistentAllowChainPlayerWords)
			{
				Debug.Log("Everyone has typed word proposals, sending them out");
				this.DistributeWordProposals();
			}
			else
			{
				Debug.Log("Everyone has chosen words, starting round");
				this.StartRound();
			}
		}
	}

	private void CheckAcceptWordProceed()
	{
		if (this.AllSubmitted)
		{
			Debug.Log("Everyone has chosen words, starting round");
			this.StartRound();
		}
	}

	private void DistributeWordProposals()
	{
		this.State = DGGameState.DecidingAcceptWord;
		// The key list is copied because values are written while iterating.
		foreach (ChainDGPlayer cdgp in this.PlayerSubmitted.Keys.ToList())
		{
			PlayerSubmitted[cdgp] = false;
			cdgp.TargetSendWordOption(cdgp.connectionToClient, GameChain[cdgp].ProposedWord);
		}
	}

	public void ReceiveWordProposalAccept(ChainDGPlayer p, bool accept)
	{
		if (this.State != DGGameState.DecidingAcceptWord)
		{
			Debug.Log($"Received word index for invalid round state (was {State})");
			return;
		}

		Debug.Log($"Accepting word: {accept}");

		//such that the same player doesn't get into the list twice or it gets added even though this client didn't exist
		if (!this.PlayerSubmitted[p] && this.GameChain.ContainsKey(p))
		{
			// A rejected proposal falls back to the first of the three initial words.
			string s = accept ? GameChain[p].ProposedWord : GameChain[p].InitialWordChoice[0];
			Debug.Log("Set word " + s + " for player " + p.Nick);

			this.PlayerSubmitted[p] = true;
			this.SendSubmittedPlayerInfo();

			//store which word the player has chosen
			this.GameChain[p].Word = s;
		}

		this.CheckAcceptWordProceed();
	}

	public void NextMajorRound()
	{
		//all players have been first guesser once, so the content should repeat
		if (this.MajorRound == GlobalVars.RoundCount)
		{
			this.EndGame();
		}
		else
		{
			this.MajorRound++;
			//mix the playeorder again for more even creation
			this.PlayerOrder.Shuffle();
			//again, initialize the words
			this.CreateInitialWords();
		}
	}

	private void CreateInitialWords()
	{
		Debug.Log("Creating initial words");
		this.GameChain = new Dictionary<ChainDGPlayer, GameWord>();
		//here each player needs a random starting word to draw.
		List<string[]> inits = WordLoader.GetWords(this.CurrentRegisteredPlayers, 3);

		this.State = DGGameState.ChoosingWord;
		this.Turn = 1;

		int i = 0;

		SetRemainingTurns();

		//in each player's chain, assign the word found in the init
		//the first guessing player does not add a word, so the first dictionary keyword is just a word and no user
		foreach (ChainDGPlayer cdgp in this.PlayerSubmitted.Keys.ToList())
		{
			this.GameChain[cdgp] = new GameWord { InitialWordChoice = inits[i], By = cdgp };
			this.PlayerSubmitted[cdgp] = false;

			if (GameModeSwitcher.PersistentAllowChainPlayerWords)
			{
				cdgp.TargetOpenWordChoicePrompt(cdgp.connectionToClient, PlayerOrder.GetRight(cdgp, 1).Nick);
			}
			else
			{
				cdgp.TargetSendInitialWords(cdgp.connectionToClient, inits[i], (byte)this.MajorRound);
			}
			i++;
		}
	}

	private void SetRemainingTurns()
	{
		int playerCount = this.CurrentRegisteredPlayers;

		//because then the one player has to draw the "foreign" word which is never guessed
		if (GameModeSwitcher.PersistentAllowChainPlayerWords)
		{
			playerCount--;
		}

		//even numbers of players spawn the issue that everyone knows the ending of their chain, 2 would only have 2 words
		//this can be decoupled by having a player draw the last drawing instead of guessing though
		this.TotalTurns = (uint)Mathf.Max(2, Mathf.Min(playerCount % 2 == 0 ? playerCount : playerCount - 1, GlobalVars.ChainLength));
	}

	//After the major round has been decided, players were told their word and many other things.
	private void StartRound()
	{
		//switch client GUI
		this.State = DGGameState.Drawing;

		foreach (ChainDGPlayer cdgp in this.PlayerSubmitted.Keys.ToList())
		{
			this.PlayerSubmitted[cdgp] = false;
			cdgp.TargetSendInfo(cdgp.connectionToClient, PlayerOrder.GetLeft(cdgp, 1).Nick, PlayerOrder.GetRight(cdgp, 1).Nick, this.TurnsRemainingDisplay, BrushOptions.CreateBrushOptionStruct());
			cdgp.TargetSendInitialWord(cdgp.connectionToClient, GameChain[cdgp].Word, 0);
		}
	}

	//cycle between drawing and guessing
	private void NextTurn()
	{
		// ForceEnd jumps straight to the results and is cleared so it only applies once.
		if (ForceEnd)
		{
			this.EndRound();
			ForceEnd = false;
			return;
		}

		//air protection
		if (this.State == DGGameState.WaitForConnect
			|| this.State == DGGameState.RoundEnding)
		{
			Debug.LogError("NextTurn called in invalid state");
			return;
		}

		//turn reached the end
		if (this.Turn >= this.TotalTurns)
		{
			Debug.Log("TotalTurns reached, ending");
			this.EndRound();
			return;
		}

		this.Turn++;

		//handle drawing and guessing continuously
		if (this.State == DGGameState.Drawing)
		{
			Debug.Log("Prepare Guessing phase");
			// Phases alternate: after drawing comes guessing and vice versa.
			this.PrepareGuessing();
		}
		else
		{
			Debug.Log("Prepare Drawing phase");
			this.PrepareDrawing();
		}
	}

	private void PrepareGuessing()
	{
		State = DGGameState.Guessing;

		//pass out the last context for guessing
		foreach (ChainDGPlayer cdgp in this.PlayerSubmitted.Keys.ToList())
		{
			PlayerSubmitted[cdgp] = false;
			// Each player gets the last picture from the chain Turn-1 seats to the left, with the
			// left neighbour's colour.
			cdgp.TargetSendPictureForGuessing(cdgp.connectionToClient, GameChain[PlayerOrder.GetLeft(cdgp, Turn - 1)].GetLastPicture(), PlayerOrder.GetLeft(cdgp, 1).Color, TurnsRemainingDisplay, 0);
		}
	}

	private void ResyncNeighbours()
	{
		foreach (ChainDGPlayer cdgp in PlayerSubmitted.Keys.ToList())
		{
			cdgp.TargetSendNewNeighbours(cdgp.connectionToClient, PlayerOrder.GetLeft(cdgp, 1).Nick, PlayerOrder.GetRight(cdgp, 1).Nick, TurnsRemainingDisplay);
		}
	}

	private void PrepareDrawing()
	{
		State = DGGameState.Drawing;

		//pass out the last guess for drawing
		foreach (ChainDGPlayer cdgp in this.PlayerSubmitted.Keys.ToList())
		{
			PlayerSubmitted[cdgp] = false;
			// Each player gets the last word from the chain Turn-1 seats to the left to draw.
			cdgp.TargetSendWordForDrawing(cdgp.connectionToClient, GameChain[PlayerOrder.GetLeft(cdgp, Turn - 1)].GetLastWord(), TurnsRemainingDisplay, 0);
		}
	}

	//string is valid, drawing is not as it was not submitted
	private void RemoveLastDrawing()
	{
		foreach (GameWord g in GameChain.Values)
		{
			g.RemoveLastIfDrawing();
		}
	}

	private void RemoveLastGuess()
	{
		foreach (GameWord g in GameChain.Values)
		{
			g.RemoveLastIfGuess();
		}
	}

	private void EndRound()
	{
		Debug.Log("Round Ended");
		this.State = DGGameState.RoundEnding;

		this.EndingManager.Activate(this.GameChain.Values);
	}

	//called when the last player was read
	private void EndGame()
	{
		Debug.Log("Game is ending now");
		isEnding = true;

		List<EndingScreen.EndingPlayerInfo> ending = new List<EndingScreen.EndingPlayerInfo>();

		foreach (ChainDGPlayer cdgp in PlayerOrder.Data)
		{
			ending.Add(new EndingScreen.EndingPlayerInfo() { Nick = cdgp.Nick, Color = cdgp.Color, Type = cdgp.Avatar, Trophies = (byte)cdgp.Score });
		}

		RpcSendEnding(ending.ToArray());
	}

	[ClientRpc]
	private void RpcSendEnding(EndingScreen.EndingPlayerInfo[] epi)
	{
		//no player is playing anymore, turn off every behaviour
		foreach (Transform tr in ChainDGPlayer.ChainLocalPlayer.transform)
		{
			tr.gameObject.SetActive(false);
		}

		EndingScreen.SetUp(epi, false);
	}

	private void SendSubmittedPlayerInfo()
	{
		// submitted is lazy, so Count() evaluates the current flags for each message.
		IEnumerable<ChainDGPlayer> submitted = PlayerSubmitted.Select(x => x.Key).Where(x => PlayerSubmitted[x]);

		foreach (ChainDGPlayer p in submitted)
		{
			p.TargetShowWaitInfo(p.connectionToClient, (byte)submitted.Count(), (byte)CurrentRegisteredPlayers);
		}
	}

	protected override void OnRpcDisconnected(string nick, ulong id)
	{
		ChainDGPlayer.ChainLocalPlayer.IngameChat.ReceiveSystemChat(Localisation.Active.UILeftLobby(nick));
		IngamePlayerList.CurrentList.InformDisconnect(id);
	}

	protected override void OnRpcReconnected(string nick)
	{
		ChainDGPlayer.ChainLocalPlayer.IngameChat.ReceiveSystemChat(Localisation.Active.ReconnectWelcomeBack(nick));
	}

	/// <summary>
	/// Values are not numbered in play order.
	/// </summary>
	private enum DGGameState
	{
		WaitForConnect,
		Guessing,
		Drawing,
		RoundEnding,
		ChoosingWord,
		DecidingAcceptWord
	}
}
