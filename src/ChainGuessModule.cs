/*
 * Runs the local player's guessing phase in chain mode. SetActive redraws the received picture in
 * the drawer's colour. It then starts a 33-unit guess timer, either after a three-second blocker
 * or at once with the elapsed time from a rejoin. When the timer expires or the player confirms,
 * SendSubmit sends the trimmed text to the server and sets Submitted. Submitted starts true and
 * becomes false only once SetActive begins a turn.
 */
using System;
using System.Collections.Generic;
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChainGuessModule : MonoBehaviour
{
    public ChainDGPlayer player;
    public Transform LineParent;
    public GameObject SubmitBox;
    public TMP_InputField InputField;
    public AudioClip CountDown;
    public AudioClip BlockerCountDown;

    public DGAudioSource audioSource;
    public DGAudioSource soundAudioSource;

    public Timer timer;
    public Timer blockTimer;

    public bool Submitted { get; private set; } = true;

    public void SetActive(List<DrawModule.LineInformation> painting, GlobalVars.PlayerColor pcolor, int alreadyPassed)
    {
        Submitted = false;
        timer.Deactivate();

        // Lines from the previous picture are destroyed before the new one is spawned.
        foreach (Transform tr in LineParent)
            Destroy(tr.gameObject);

        player.SetPleaseWait(false);
        gameObject.SetActive(true);

        DrawHelpers.Reset(Int16.MinValue);
        foreach (DrawModule.LineInformation pt in painting)
        {
            DrawHelpers.SpawnDrawElement(pt, pcolor, LineParent);
        }

        if (alreadyPassed == 0)
        {
            blockTimer.Activate(3, Localisation.Active.PleaseGuess, () => InternalSetActive(0));
            soundAudioSource.PlayOneShot(BlockerCountDown, 0.2f);
        }
        else
        {
            // Unlike the drawing module, a rejoin resumes with the exact elapsed value and no
            // minimum.
            InternalSetActive(alreadyPassed);
        }

    }

    private void InternalSetActive(int alreadyPassed)
    {
        audioSource.PlayOneShot(CountDown);
        blockTimer.gameObject.SetActive(false);
        InputField.ActivateInputField();
        timer.Activate(33, SendSubmit, false, alreadyPassed);
        SubmitBox.SetActive(true);
    }

    public void Submit()
    {
        // A blank guess needs confirmation, since the server's ReceiveGuess swaps an empty guess
        // for a random word.
        if (string.IsNullOrEmpty(InputField.text.Trim()))
        {
            BoxManager.Instance.ShowPromptBox(Localisation.Active.UIDictionary[TranslateText.TranslateKey.SureYouWantToSubmit],
                                              SendSubmit,
                                              null);
            return;
        }

        SendSubmit();
    }

    private void SendSubmit()
    {
        // Trimming here means whitespace-only input reaches the server as an empty string.
        string submitText = InputField.text.Trim();

        timer.RemoveAction();
        player.MenuClickSound();
        SubmitBox.SetActive(false);
        player.SetPleaseWait(true);
        player.CmdSendGuess(submitText);
        InputField.text = string.Empty;
        Submitted = true;
    }

    private void OnDisable()
    {
        timer.Deactivate();
    }

    public void SetInputFocus()
    {
        InputField.Select();
        InputField.ActivateInputField();
    }
}
