/*
 * Runs the local player's side of a chain drawing round over Mirror. Server-called TargetRpc
 * methods switch which UI module is shown (word choice, drawing, guessing, presentation, voting,
 * curation) and refresh the neighbour and turn labels. Command methods send the player's words,
 * drawings, guesses, votes and choices back to the round and ending managers on the server.
 * OnStartLocalPlayer has to run first: it sets the static local-player references and wires the
 * word prompts to private handlers that show the wait screen, clear the timer action and forward
 * the answer. A screenshot helper hides the chat canvas while the frame is captured.
 */
using System.Collections;
using System.Collections.Generic;
using Mirror;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Steamworks;
using static GameWord;
using System.IO;
using static DrawModule;

public class ChainDGPlayer : DGPlayer
{
    public NeighbourTextRemoveAnimation LeftNeighbour;
    public NeighbourTextRemoveAnimation RightNeighbour;
    public TextMeshProUGUI TurnsRemaining;
    public TextFade ScreenShotText;

    public DGAudioSource audioSource;
    public DGAudioSource bgmSource;

    public AudioClip MenuClick;
    public AudioClip ScreenshotSound;

    public Canvas Chat;

    public TypeWordPrompt TypeWordPrompt;
    public AcceptCustomWordPrompt AcceptWordPrompt;
    public ChainDrawModule DrawModule;
    public ChainGuessModule GuessModule;
    public PresentationModule PresentationModule;
    public ChooseWordModule ChooseWordModule;
    public CuratePicture CuratePicture;
    public IngameChat IngameChat;

    public GameObject General;

    public GameObject PleaseWait;
    public TextMeshProUGUI PleaseWaitText;
    public Timer Timer;

    /// <summary>
    /// Resolves to the chain round manager's static instance rather than a per-player object.
    /// </summary>
    public override RoundManager RoundManager => ChainRoundManager.Instance;

    /// <summary>
    /// Assigned only in OnStartLocalPlayer, so it stays null on a client until its own player
    /// object has started.
    /// </summary>
    public static ChainDGPlayer ChainLocalPlayer { get; private set; }

    public override void SetButtonExited()
    {
        DrawModule.ButtonExit();
    }

    /// <summary>
    /// Runs only on the owning client. The general panel stays hidden until TargetSendInfo turns it
    /// back on.
    /// </summary>
    public override void OnStartLocalPlayer()
    {
        General.SetActive(false);
        EndingScreen.EndingRunning = false;
        Chat.gameObject.SetActive(true);
        GetComponent<Canvas>().worldCamera = Camera.main;
        // The raw 64-bit value of the Steam ID is what goes to the server.
        SteamID = SteamUser.GetSteamID();
        CmdSendStartInfo(SteamID.m_SteamID);
        ChainLocalPlayer = this;
        LocalPlayer = this;
        SteamLobbyHandler.Instance.LeaveSteamLobby();
        // Both prompts report the player's answer through these delegates, so answers reach
        // ReceiveWordPromptWord and ReceiveWordAccept.
        TypeWordPrompt.SendWord = ReceiveWordPromptWord;
        AcceptWordPrompt.Accept = ReceiveWordAccept;

        // A host is both server and client, and it registers with the reconnect manager only in
        // the server role.
        if (isServer)
        {
            ReconnectManager.RegisterAsServer();
        }
        else
        {
            ReconnectManager.RegisterAsClient();
        }
    }


    [TargetRpc]
    public void TargetSendInitialWords(NetworkConnection conn, string[] words, byte round)
    {
        // Clears stored points from any earlier drawing before word choice starts.
        StoredPoints.Clear();
        ChainRoundManager.Instance.WaitConnectScreen.gameObject.SetActive(false);
        ChooseWordModule.Activate(words, round);
        PresentationModule.gameObject.SetActive(false);
    }

    [TargetRpc]
    public void TargetOpenWordChoicePrompt(NetworkConnection conn, string neighbor)
    {
        SetPleaseWait(false);
        StoredPoints.Clear();
        ChainRoundManager.Instance.WaitConnectScreen.gameObject.SetActive(false);
        PresentationModule.gameObject.SetActive(false);

        TypeWordPrompt.Activate(neighbor);
        bgmSource.PlayOneShot(GuessModule.CountDown, .2f);
        // If the timer runs out, the prompt is cancelled: an empty word is sent, so the server
        // always gets an answer for this prompt.
        Timer.Activate(33, TypeWordPrompt.Cancel, false, 0);
    }


    [TargetRpc]
    public void TargetSendWordOption(NetworkConnection conn, string suggestion)
    {
        SetPleaseWait(false);
        AcceptWordPrompt.Activate(suggestion);
        bgmSource.PlayOneShot(ChooseWordModule.BGM, .2f);
        // If the timer runs out, the prompt is cancelled: the suggested word is rejected.
        Timer.Activate(33, AcceptWordPrompt.Cancel, false, 0);
    }

    [TargetRpc]
    public void TargetSendNewNeighbours(NetworkConnection conn, string left, string right, byte turnsRemaining)
    {
        // If the neighbour label is not active in the hierarchy, the whole update is dropped,
        // including the turn count. The labels then keep their old text until TargetSendInfo sets
        // them again.
        if (LeftNeighbour.gameObject.activeInHierarchy)
        {
            // The second argument is the same localised label built with an empty name.
            LeftNeighbour.SetText(Localisation.Active.ReceivingFrom(left), Localisation.Active.ReceivingFrom(string.Empty));
            RightNeighbour.SetText(Localisation.Active.GivingTo(right), Localisation.Active.GivingTo(string.Empty));
            TurnsRemaining.text = turnsRemaining.ToString();
        }
    }

    [TargetRpc]
    public void TargetSendInfo(
        NetworkConnection conn,
        string leftNeighbour,
        string rightNeighbour,
        byte turnsRemaining,
        BrushOptionStruct gameOptions)
    {
        // Brush options are read before the panel is shown, so the drawing tools start with the
        // server's settings.
        BrushOptions.ReadBrushOptions(gameOptions);
        ChooseWordModule.gameObject.SetActive(false);
        General.SetActive(true);
        LeftNeighbour.SetText(Localisation.Active.ReceivingFrom(leftNeighbour), Localisation.Active.ReceivingFrom(string.Empty));
        RightNeighbour.SetText(Localisation.Active.GivingTo(rightNeighbour), Localisation.Active.GivingTo(string.Empty));
        TurnsRemaining.text = turnsRemaining.ToString();
    }

    [TargetRpc]
    public void TargetSendInitialWord(NetworkConnection conn, string word, int alreadyPassed)
    {
        bgmSource.Stop();
        // Color is the player's own colour, inherited from DGPlayer. The drawing is tagged with
        // it.
        DrawModule.SetActive(word, Color, alreadyPassed);
        PresentationModule.gameObject.SetActive(false);
    }

    [TargetRpc]
    public void TargetOpenVoteBox(NetworkConnection connectionToClient, string initial, string end, bool voteRequired)
    {
        PresentationModule.VoteBox.Activate(voteRequired, initial, end);
    }

    [TargetRpc]
    public void TargetSendPictureForGuessing(
        NetworkConnection conn,
        System.Collections.Generic.List<LineInformation> lines,
        GlobalVars.PlayerColor color,
        byte turnsRemaining,
        int alreadyPassed)
    {
        // Hides drawing and clears its last word and stored points, so the guess view does not
        // show leftovers from this player's previous drawing turn.
        DrawModule.gameObject.SetActive(false);
        DrawModule.lastWord = string.Empty;
        StoredPoints.Clear();
        GuessModule.SetActive(lines, color, alreadyPassed);
        TurnsRemaining.text = turnsRemaining.ToString();
    }

    [TargetRpc]
    public void TargetSendWordForDrawing(NetworkConnection conn, string word, byte turnsRemaining, int alreadyPassed)
    {
        GuessModule.gameObject.SetActive(false);
        DrawModule.SetActive(word, Color, alreadyPassed);
        TurnsRemaining.text = turnsRemaining.ToString();
    }
    // --------------- END TARGETERS ---------------

    // --------------- COMMANDERS ---------------

    [Command]
    public void CmdSendGuess(string guess)
    {
        // Commands run on the server, where this identifies which player sent the guess.
        ChainRoundManager.Instance.ReceiveGuess(this, guess);
    }

    [Command]
    public void CmdSendDrawing(List<LineInformation> lines)
    {
        ChainRoundManager.Instance.ReceiveDrawing(this, lines);
    }

    public void MenuClickSound()
    {
        audioSource.PlayOneShot(MenuClick, 1);
    }
    // --------------- END COMMANDERS ---------------

    [TargetRpc]
    public void TargetSendPlayerSummary(
        NetworkConnection conn,
        string word,
        System.Collections.Generic.List<GameChainPart> chain,
        bool voteRequired,
        bool fastMode,
        bool skipAnimation)
    {
        // Fast mode is set before the presentation starts, so the presentation runs with the
        // current setting.
        BrushOptions.FastModeEnabled = fastMode;
        SetPleaseWait(false);
        DrawModule.gameObject.SetActive(false);
        GuessModule.gameObject.SetActive(false);
        General.SetActive(false);
        PresentationModule.Activate(word, chain, voteRequired, skipAnimation);
    }

    [Command]
    public void CmdSendVote(bool vote)
    {
        EndingManager.Instance.SendVote(this, vote);
    }

    [Command]
    public void CmdSendAccept()
    {
        EndingManager.Instance.SendAccept(this);
    }

    [Command]
    public void CmdSendDrawingChoice(ulong id, byte idx)
    {
        EndingManager.Instance.ReceiveDrawingChoice(id, idx);
    }

    [TargetRpc]
    public void TargetSendChosenDrawing(NetworkConnection conn, byte idx, GlobalVars.PlayerType type, GlobalVars.PlayerColor color, string nick, string chooserNick)
    {
        SetPleaseWait(false);
        PresentationModule.VoteBox.gameObject.SetActive(false);
        CuratePicture.DisplayImage(idx, type, color, nick, chooserNick);
        // The global:: prefix is needed because the PresentationModule field hides the type name,
        // and Instance belongs to the type.
        global::PresentationModule.Instance.PlayVictorySound();
    }

    [TargetRpc]
    public void TargetOpenChooseDrawing(NetworkConnection conn)
    {
        PresentationModule.VoteBox.gameObject.SetActive(false);
        CuratePicture.ActivateVoter();
    }

    [TargetRpc]
    public void TargetOpenPleaseWait(NetworkConnection conn)
    {
        PresentationModule.VoteBox.gameObject.SetActive(false);
        SetPleaseWait(true);
    }

    /// <summary>
    /// Each call hides the counter text. Any TargetShowWaitInfo must arrive after this call, or its
    /// text is hidden again.
    /// </summary>
    public override void SetPleaseWait(bool val)
    {
        PleaseWait.SetActive(val);
        PleaseWaitText.enabled = false;
    }

    [TargetRpc]
    public void TargetShowWaitInfo(NetworkConnection conn, byte curr, byte max)
    {
        PleaseWaitText.enabled = true;
        // For example, curr 3 and max 5 show "3 / 5".
        PleaseWaitText.text = $"{curr} / {max}";
    }

    /// <summary>
    /// Shows the wait screen and clears the timer action that was set when the prompt opened. The
    /// word then goes to the server.
    /// </summary>
    private void ReceiveWordPromptWord(string s)
    {
        SetPleaseWait(true);
        Timer.RemoveAction();
        CmdSendOwnWord(s);
    }

    /// <summary>
    /// Works like ReceiveWordPromptWord, but for the accept-or-reject prompt opened by
    /// TargetSendWordOption.
    /// </summary>
    private void ReceiveWordAccept(bool accept)
    {
        SetPleaseWait(true);
        Timer.RemoveAction();
        CmdSendWordAccept(accept);
    }

    [Command]
    private void CmdSendWordAccept(bool accept)
    {
        ChainRoundManager.Instance.ReceiveWordProposalAccept(this, accept);
    }

    public void SaveScreenshot()
    {
        SilentScreenshot();
        audioSource.PlayOneShot(ScreenshotSound, .3f);
        ScreenShotText.StartFade();
    }

    public void SilentScreenshot()
    {
        // DateTime.ToString uses the current culture's format, so slashes, spaces and colons are
        // replaced to make a usable file name. For example, a time of 10:05:07 becomes 10-05-07.
        string date = System.DateTime.Now.ToString();
        date = date.Replace("/", "-");
        date = date.Replace(" ", "_");
        date = date.Replace(":", "-");
        string picturesPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);

        // The subfolder under the user's Pictures folder is created on first use. The capture path
        // then points into it.
        if (!Directory.Exists(picturesPath + "/Draw&Guess"))
        {
            Directory.CreateDirectory(picturesPath + "/Draw&Guess");
        }

        StartCoroutine(TimedScreenshot(picturesPath + "/Draw&Guess/" + date + ".png"));
    }

    IEnumerator TimedScreenshot(string path)
    {
        // Chat is disabled, then the coroutine waits for the frame to end, so the frame is drawn
        // without chat. It is re-enabled only after one more frame has ended, which keeps chat out
        // of the capture, since ScreenCapture saves the image at the end of a frame.
        Chat.enabled = false;
        yield return new WaitForEndOfFrame();
        ScreenCapture.CaptureScreenshot(path);
        yield return new WaitForEndOfFrame();
        Chat.enabled = true;
    }
}
