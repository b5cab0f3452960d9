/*
 * Replays a finished word chain. It clears the stage, then either shows the starting avatar and
 * word at once or runs a coroutine that draws each chain part stroke by stroke, reveals each guess
 * after a drum, and ends with the vote box. Strokes are spawned under LineParent through
 * DrawHelpers, whose stroke counter is reset for each part. Activate must run first because it
 * fetches the audio source the sound methods use. Votes and acceptance are forwarded to the
 * assigned player as commands.
 */
using Mirror;
using Steamworks;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using static DrawModule;
using static GameWord;

public class PresentationModule : MonoBehaviour
{
    #region Singleton construct

    public static PresentationModule Instance;

    private void Awake()
    {
        Instance = this;
    }

    #endregion

    public ChainDGPlayer player;

    public CuratePicture CuratePicture;
    public SummaryAvatar EndingAvatar;
    public TextMeshProUGUI Title;
    public Transform LineParent;
    public TextMeshProUGUI NextPlayer;
    public TextMeshProUGUI NextPlayerGuess;
    public AudioClip[] PenStrokes;
    public VoteBox VoteBox;

    public AudioClip LongDrum;
    public AudioClip MidDrum;
    public AudioClip Victory;
    public Image Trophy;

    DGAudioSource audioSource;

    public void Activate(string initial, List<GameChainPart> chain, bool voteRequired, bool skipAnimation)
    {
        CuratePicture.gameObject.SetActive(false);

        audioSource = GetComponent<DGAudioSource>();

        Trophy.gameObject.SetActive(false);

        // Every part after the first goes to the picture picker; an empty chain makes this range
        // call throw.
        CuratePicture.CreateImages(chain.GetRange(1, chain.Count - 1));
        VoteBox.gameObject.SetActive(false);

        Title.enabled = false;
        NextPlayer.enabled = false;
        NextPlayerGuess.enabled = false;
        // Destroy is deferred to the end of the frame, so the loop can walk the children while
        // queuing their removal.
        foreach (Transform c in LineParent)
        {
            Destroy(c.gameObject);
        }

        // The object must be active before StartCoroutine, which Unity refuses on inactive
        // objects.
        gameObject.SetActive(true);
        if (skipAnimation)
        {
            EndingAvatar.SetAppearance(chain[0].DrawType, chain[0].DrawColor, chain[0].DrawNick);
            EndingAvatar.Word.text = initial;
        }
        else
        {
            StartCoroutine(AnimateEnding(initial, chain, voteRequired));
        }
    }

    IEnumerator AnimateEnding(string initial, List<GameChainPart> chain, bool voteRequired)
    {
        string lastWord = string.Empty;

        yield return EndingAvatar.AnimateAppear(chain[0].DrawType, chain[0].DrawColor, chain[0].DrawNick, initial);
        
        for (int i = 0; i < chain.Count; i++)
        {
            foreach (Transform p in LineParent)
            {
                Destroy(p.gameObject);
            }

            

            // lastWord is still empty for the first part, so no title is shown there; the avatar
            // already presents the starting word.
            if (!string.IsNullOrEmpty(lastWord))
            {
                Title.text = Localisation.Active.DrawPlayer(chain[i].DrawNick, lastWord);
                Title.enabled = true;
                Title.color = GlobalVars.GetTonedColor(chain[i].DrawColor, GlobalVars.ColorTone.Normal);
            }

            GameChainPart c = chain[i];
            // Starting each part at the lowest short value keeps that part's strokes layered in
            // drawing order.
            DrawHelpers.Reset(short.MinValue);
            foreach (LineInformation l in c.Drawing)
            {
                if (!BrushOptions.FastModeEnabled)
                    audioSource.PlayOneShot(PenStrokes.RandomElement());
                DrawHelpers.SpawnDrawElement(l, c.DrawColor, LineParent);
                if (BrushOptions.FastModeEnabled)
                    yield return null;
                else
                    yield return new WaitForSeconds(l.Points.Length == 1 ? 0.2f : 0.25f);
            }

            if (c.NoGuessSubmitted)
            {
                NextPlayer.text = Localisation.Active.NoGuessSubmitted(c.GuessNick);
            }
            else NextPlayer.text = Localisation.Active.GuessPlayer(c.GuessNick);
            NextPlayer.color = GlobalVars.GetTonedColor(c.GuessColor, GlobalVars.ColorTone.Normal);
            NextPlayer.enabled = true;
            NextPlayerGuess.color = GlobalVars.GetTonedColor(c.GuessColor, GlobalVars.ColorTone.Normal);
            // The guess text is set here but only shown after the drum wait below.
            NextPlayerGuess.text = c.Word;
            lastWord = c.Word;
            if (i == chain.Count - 1)
            {
                if (BrushOptions.FastModeEnabled)
                {
                    audioSource.PlayOneShot(MidDrum);
                    yield return new WaitForSeconds(2.3f);
                }
                else
                {
                    audioSource.PlayOneShot(LongDrum);
                    yield return new WaitForSeconds(5.3f);
                }
            }
            else
            {
                audioSource.PlayOneShot(MidDrum);
                yield return new WaitForSeconds(2.3f);
            }

            NextPlayerGuess.enabled = true;
            if (MenuGameSettings.AutoScreenshot != MenuGameSettings.ScreenShotOption.Off)
            {
                // With All, every part is captured; otherwise only parts drawn by the local
                // player, matched by Steam ID.
                if ((MenuGameSettings.AutoScreenshot == MenuGameSettings.ScreenShotOption.All) || (c.DrawID == ChainDGPlayer.ChainLocalPlayer.SteamID.m_SteamID))
                {
                    ChainDGPlayer.ChainLocalPlayer.SilentScreenshot();
                }
            }

            yield return new WaitForSeconds(3);
            Title.enabled = false;
            NextPlayerGuess.enabled = false;
            NextPlayer.enabled = false;
        }

        yield return new WaitForSeconds(1);
        VoteBox.Activate(voteRequired, initial, chain[chain.Count - 1].Word);
        // Without a vote, the trophy and victory sound come right after the vote box opens.
        if (!voteRequired)
            SetVictoryTrophy();
    }

    public void SetVictoryTrophy() { 
        Trophy.gameObject.SetActive(true);
        PlayVictorySound();
    }

    public void PlayVictorySound()
    {
        audioSource.PlayOneShot(Victory);
    }

    public void SendVote(bool positive)
    {
        player.CmdSendVote(positive);
    }
    public void Accept()
    {
        player.CmdSendAccept();
    }
}
