/*
 * Shows the word-choice panel with icons for the current game options, lets the local player pick
 * one of the offered words, and sends that pick to the server through the local player. The round
 * overload sets the heading and calls the general Activate, which fills and re-enables the buttons
 * and can start a countdown. SendButton hides the unpicked buttons and disables the picked one, so
 * Activate must run again before another choice can be sent.
 */
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ChooseWordModule : MonoBehaviour
{
    public TextMeshProUGUI RoundText;
    public ChooseWordButton[] Buttons;
    public DGAudioSource audioSource;
    public DGAudioSource bgmSource;
    public AudioClip Clip;
    public AudioClip BGM;
    public Timer Timer;

    public Image TimeImage;
    public Image BrushImage;
    public Image ColorImage;
    public Image SpecialImage;

    public Sprite sprSlowTime;
    public Sprite sprNormalTime;
    public Sprite sprFastTime;
    public Sprite sprSingleColor;
    public Sprite sprToneColor;
    public Sprite sprMultiColor;
    public Sprite sprRGBColor;
    public Sprite sprOneBrush;
    public Sprite sprTwoBrush;
    public Sprite sprNormalMode;
    public Sprite sprInvisibleMode;

    public void Activate(string[] words, byte round) {
        // Only a round equal to the configured round count is treated as the last one; any other
        // value, higher ones included, gets the numbered round text.
        if (round == GlobalVars.RoundCount)
        {
            RoundText.text = Localisation.Active.FinalRound;
        }
        else RoundText.text = Localisation.Active.Round(round);
        Activate(words, true, true);
    }

    public void Activate(string[] words, bool showRounds, bool activateTimer)
    {
        SetIcons();

        RoundText.gameObject.SetActive(showRounds);

        gameObject.SetActive(true);
        // Each button reads words[i], so words must hold at least Buttons.Length entries; extra
        // words are ignored. Setting enabled undoes the disable that SendButton applied to the
        // last pick.
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].SetText(words[i]);
            Buttons[i].gameObject.SetActive(true);
            Buttons[i].enabled = true;
        }

        if (activateTimer)
        {
            bgmSource.PlayOneShot(BGM, 0.2f);
            // ChooseRandomWord is handed to the timer as its callback, so a player who never
            // clicks still sends a choice through SendButton.
            Timer.Activate(15, ChooseRandomWord, false);
        }
    }

    /// <summary>
    /// An option value with no matching case leaves that image showing its previous sprite.
    /// </summary>
    void SetIcons()
    {
        switch (BrushOptions.GameTimeMode)
        {
            case BrushOptions.TimeMode.Normal:
                TimeImage.sprite = sprNormalTime;
                break;
            case BrushOptions.TimeMode.Fast:
                TimeImage.sprite = sprFastTime;
                break;
            case BrushOptions.TimeMode.Slow:
                TimeImage.sprite = sprSlowTime;
                break;
        }

        switch (BrushOptions.AllowedColorMode)
        {
            case BrushOptions.GameColorMode.Single:
                ColorImage.sprite = sprSingleColor;
                break;
            case BrushOptions.GameColorMode.Tone:
                ColorImage.sprite = sprToneColor;
                break;
            case BrushOptions.GameColorMode.Multi:
                ColorImage.sprite = sprMultiColor;
                break;
            case BrushOptions.GameColorMode.RGB:
                ColorImage.sprite = sprRGBColor;
                break;
        }

        if (BrushOptions.AllowMultipleBrushes)
            BrushImage.sprite = sprTwoBrush;
        else
            BrushImage.sprite = sprOneBrush;

        switch (BrushOptions.SpecialStrokeMode)
        {
            case BrushOptions.SpecialMode.Normal:
                SpecialImage.sprite = sprNormalMode;
                break;
            case BrushOptions.SpecialMode.Invisible:
                SpecialImage.sprite = sprInvisibleMode;
                break;
        }
    }

    void ChooseRandomWord()
    {
        // The index comes from RandInt(0, 3) cast to byte and takes the same path as a click.
        SendButton((byte)(StrongRandom.RandInt(0, 3)));
    }

    public void SendButton(byte idx)
    {
        audioSource.PlayOneShot(Clip, 0.3f);
        for(int i = 0; i < Buttons.Length;i++)
        {
            // Only the picked word stays visible; that button is disabled rather than hidden, and
            // ChooseWordButton.Submit checks enabled, so repeat clicks send nothing.
            if (i != idx)
            {
                Buttons[i].gameObject.SetActive(false);
            }
            else Buttons[i].enabled = false;
        }

        DGPlayer.LocalPlayer.CmdSendWordChoice(idx);
        DGPlayer.LocalPlayer.SetPleaseWait(true);
    }
}
