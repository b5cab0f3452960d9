/*
 * Networked player for a drawing-and-guessing round game. The server runs its Commands, and
 * TargetRpcs run only on one chosen client. The local instance sets itself up in
 * OnStartLocalPlayer, publishes itself through the static SyncLocalPlayer, and sends its Steam ID
 * to the server. Guesses and strokes go up as Commands to SyncRoundManager or this class. The
 * server then fans them back out through TargetRpcs that switch the local UI between choosing,
 * drawing, guessing and word-reveal states.
 */
using Mirror;
using Shapes;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static DrawModule;

public class SyncDGPlayer : DGPlayer {
	public static SyncDGPlayer SyncLocalPlayer { get; private set; }
	public InfoSection InfoSection;
	public DGAudioSource SoundAudioSource;
	public DGAudioSource BGMSource;

	public AudioClip MenuClick;
	//BGM ======
	public AudioClip Fast;
	public AudioClip Normal;
	public AudioClip Slow;

	public AudioClip Fanfare;

	public Timer Timer;

	//ROUND START CHOICES
	public SyncDrawModule DrawModule;
	public ChooseWordModule ChooseWordModule;

	//GUESS STUFF
	public SyncGuessModule GuessModule;

	//WORD PROMPT
	public TypeWordPrompt TypeWordPrompt;
	public override RoundManager RoundManager {
		get {
			return SyncRoundManager.Instance;
		}
	}

	public GameObject UI;

	public GameObject WordReveal;
	public TextMeshProUGUI RevealWordText;

	public Sprite GuessBG;
	public Sprite DrawBG;

	public Sprite GuessedCorrectlyBG;

	public Image BG;

	public bool IsDrawing = false;

	public override void SetButtonExited() {
		DrawModule.ButtonExit();
	}

	public override void OnStartClient() {
		// Other players' copies also run this, so only the local player's object keeps its canvas
		// visible.
		UI.SetActive(isLocalPlayer);
	}

	public override void OnStartLocalPlayer() {
		UI.SetActive(true);
		EndingScreen.EndingRunning = false;
		// The canvas renders through the scene's main camera, so it follows that camera.
		GetComponent<Canvas>().worldCamera = Camera.main;

		SteamID = SteamUser.GetSteamID();
		CmdSendStartInfo(SteamID.m_SteamID);
		SyncLocalPlayer = this;
		// Both static references point to this object, so code using either base or synced type
		// finds the same local player.
		LocalPlayer = this;

		SteamLobbyHandler.Instance.LeaveSteamLobby();

		// A word typed in the prompt is forwarded to the server through CmdSendOwnWord.
		TypeWordPrompt.SendWord = ReceiveWordPromptWord;
		if (isServer) {
			ReconnectManager.RegisterAsServer();
		} else {
			ReconnectManager.RegisterAsClient();
		}
	}

	[Command] 
	public void CmdSendGuess(string guess) {
		SyncRoundManager.Instance.ReceiveGuess(this, guess);
	}

	[Command]
	public void CmdDrawCallUndo() {
		// IsDrawing is read on the server copy, so only the player marked as drawer there can
		// relay undo, clear or line commands. The drawer is skipped because its own canvas already
		// shows the change.
		if (IsDrawing) {
			foreach (SyncDGPlayer role in SyncRoundManager.Instance.OnlinePlayers) {
				if (role != this) {
					// Called on each recipient's object with its own connection, so the RPC runs
					// on that recipient's client.
					role.TargetCallUndo(role.connectionToClient);
				}
			}
		}
	}

	[TargetRpc]
	private void TargetCallUndo(NetworkConnection conn) {
		DrawModule.Undo(false);
	}

	[TargetRpc]
	public void TargetStartDrawing(NetworkConnection conn, string word, int alreadyPassed) {
		ChooseWordModule.gameObject.SetActive(false);
		DrawModule.Configure(true);
		DrawModule.SetActive(word, Color, alreadyPassed);
		// A word length of 0 is passed to InfoSection for the drawer.
		InfoSection.SetWordInfo(0);
	}

	[Command]
	public void CmdDrawCallClear() {
		if (IsDrawing) {
			foreach (SyncDGPlayer role in SyncRoundManager.Instance.OnlinePlayers) {
				if (role != this) {
					role.TargetCallClear(role.connectionToClient);
				}
			}
		}
	}

	[TargetRpc]
	private void TargetCallClear(NetworkConnection conn) {
		DrawModule.ExecuteClear(false);
	}

	[Command]
	public void CmdDrawAddLine(LineInformation v) {
		if (IsDrawing) {
			foreach (SyncDGPlayer role in SyncRoundManager.Instance.OnlinePlayers) {
				if (role != this) {
					// The line is sent with the drawer's colour, not each recipient's, so every
					// guesser renders the stroke the same.
					role.TargetAddLine(role.connectionToClient, v, Color);
				}
			}
		}
	}


	[TargetRpc]
	public void TargetAddLine(NetworkConnection conn, LineInformation v, GlobalVars.PlayerColor c) {
		DrawModule.ReceiveLine(v, c);
	}

	[TargetRpc]
	public void TargetSendInitialWords(NetworkConnection conn, string[] words) {
		GuessModule.SetInput(false);
		BG.sprite = DrawBG;
		ChooseWordModule.Activate(words, false, true);
	}

	[TargetRpc]
	public void TargetOpenWordChoicePrompt(NetworkConnection conn) {
		GuessModule.SetInput(false);
		BG.sprite = DrawBG;
		TypeWordPrompt.Activate();
	}

	void ReceiveWordPromptWord(string s) {
		CmdSendOwnWord(s);
	}

	[TargetRpc]
	public void TargetSetPossiblePoints(NetworkConnection connectionToClient, int currentScore, bool caller) {
		InfoSection.SetPossiblePoints(currentScore, caller);
	}

	[TargetRpc]
	public void TargetRevealWord(NetworkConnection connectionToClient, string chosenWord) {
		Timer.Deactivate();
		BGMSource.Stop();
		GuessModule.SetInput(false);
		RevealWordText.text = chosenWord;
		WordReveal.gameObject.SetActive(true);
		SoundAudioSource.PlayOneShot(Fanfare, 0.5f);
	}

	[TargetRpc]
	public void TargetSetRoundInfo(NetworkConnection connectionToClient, byte playersRem, byte majorRound, byte totalRounds, string currentNick, BrushOptions.TimeMode timeMode, PlayerNickId[] otherPlayers, bool clearDraw) {
		if (clearDraw) {
			// StoredPoints is static on DrawModule, so clearing it drops stored strokes for every
			// module instance on this client.
			global::DrawModule.StoredPoints.Clear();
		}
		BG.sprite = GuessBG;
		DrawModule.Configure(false);
		// Guessing is the default state. A drawer's client is moved out of it later by
		// TargetStartDrawing.
		Timer.Activate(GlobalVars.DRAW_TIME);
		GuessModule.SetInput(true);
		WordReveal.gameObject.SetActive(false);
		SyncRoundManager.Instance.WaitConnectScreen.gameObject.SetActive(false);
		BGMSource.PlayOneShot(GetCorrectBGM(timeMode), 0.2f);
		GlobalVars.RoundCount = totalRounds;
		InfoSection.SetTurnInfo(playersRem, majorRound, totalRounds, currentNick);
		// Each entry in otherPlayers is added to InfoSection by Steam ID and nick. An empty array
		// adds no one.
		foreach(PlayerNickId p in otherPlayers) {
			InfoSection.AddBasePlayer(p.Id, p.Nick);
		}
	}

	[TargetRpc]
	public void TargetSyncTimer(NetworkConnection conn, int passed, BrushOptionStruct options) {
		GameModeSwitcher.SyncMode = true;
		BrushOptions.ReadBrushOptions(options);
		// passed lets a client that joins late start the timer partway through the turn, not from
		// zero.
		Timer.Activate(GlobalVars.DRAW_TIME, null, false, passed);
	}

	AudioClip GetCorrectBGM(BrushOptions.TimeMode tm) {
        // Normal and any unlisted mode share the Normal clip.
        switch (tm) {
            case BrushOptions.TimeMode.Fast:
				return Fast;
            case BrushOptions.TimeMode.Slow:
                return Slow;
            case BrushOptions.TimeMode.Normal:
            default:
                return Normal;
        }
    }

	[TargetRpc]
	public void TargetSetWordInfo(NetworkConnection conn, byte wordLength) {
		InfoSection.SetWordInfo(wordLength);
	}

	[TargetRpc]
	public void TargetDisplayGuess(NetworkConnection conn, string nick, string guess, bool hidden) {
		// Goes through the static SyncLocalPlayer rather than this instance, so the guess lands in
		// the local player's guess panel.
		SyncLocalPlayer.GuessModule.ReceiveGuess(nick, guess, hidden);
	}

	[TargetRpc]
	public void TargetGuessedCorrectly(NetworkConnection conn, ulong id) {
		InfoSection.AddCorrectGuess(id);
	}

	[TargetRpc]
	public void TargetOwnGuessCorrect(NetworkConnection conn, ulong id) {
		// Unlike TargetGuessedCorrectly, this also changes the background, since this client made
		// the correct guess.
		BG.sprite = GuessedCorrectlyBG;
		InfoSection.AddCorrectGuess(id);
	}

	public void MenuClickSound() {
		SoundAudioSource.PlayOneShot(MenuClick,1);
	}

	public PlayerNickId AsPNI() {
		// Pairs the nick with the raw 64-bit Steam ID, the same form that the ulong ids in the
		// guess RPCs take.
		return new PlayerNickId { Nick = Nick, Id = SteamID.m_SteamID };
	}

}
