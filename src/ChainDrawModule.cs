/*
 * Runs the local player's drawing phase in chain mode. OnSetActive either shows a three-second
 * blocker countdown or resumes at once, then starts the draw timer. Strokes are handled only while
 * the module is Active and neither the blocker nor the chat is open. SubmitDrawing runs on the
 * submit button or when the timer runs out, and sends the points to the server.
 */
using System.Collections.Generic;
using Mirror;
using UnityEngine;
using UnityEngine.UI;

public class ChainDrawModule : DrawModule
{
    public bool Active { get; private set; } = false;
    public DGAudioSource audioSource;
    public AudioClip BlockerCountDownClip = null;
    public AudioClip CountDown = null;
    public AudioClip CountDownShort = null;
    public AudioClip CountDownLong = null;

    public Timer timer;
    public Timer blockTimer;

    public ChainDGPlayer player;



    private void Update()
    {
        // While the blocker countdown or chat is open, or after submitting, no stroke input is
        // processed.
        if (blockTimer.Active || player.IngameChat.IsActive || !Active)
            return;

        OnUpdateTick();
    }

    private void OnDisable()
    {
        timer.Deactivate();
    }

    protected override void OnSetActive(int alreadyPassed)
    {
        Active = true;
        timer.Deactivate();
        player.SetPleaseWait(false);

        // Zero marks a fresh turn; any other value is elapsed time from a rejoin.
        if (alreadyPassed == 0)
        {
            blockTimer.Activate(3, Localisation.Active.PleaseDraw, () => InternalSetActive(0));
            soundAudioSource.PlayOneShot(BlockerCountDownClip, 0.2f);
        }
        else
        {
            // A resumed turn counts at least 10 as already passed, so 4 becomes 10 while 25 stays
            // 25.
            InternalSetActive(Mathf.Max(10, alreadyPassed));
        }
    }

    private void InternalSetActive(int alreadyPassed)
    {
        blockTimer.gameObject.SetActive(false);
        timer.Activate(GlobalVars.DRAW_TIME, SubmitDrawing, false, alreadyPassed);
        audioSource.PlayOneShot(GetCorrectBGM(BrushOptions.GameTimeMode));
        Paused = false;
        Buttons.SetActive(true);
    }

    public void SubmitDrawing()
    {
        Active = false;
        timer.RemoveAction();
        Cursor.SetCursor(DefaultCursor, Vector2.zero, CursorMode.Auto);
        Paused = true;
        player.MenuClickSound();
        player.SetPleaseWait(true);
        Buttons.SetActive(false);
        player.CmdSendDrawing(CreatePoints());
    }

    private void OnDestroy()
    {
        StoredPoints.AddRange(CreatePoints());
    }

    /// <summary>
    /// Fast and Slow modes get their own clip; any other mode falls back to CountDown.
    /// </summary>
    private AudioClip GetCorrectBGM(BrushOptions.TimeMode tm)
    {
        switch (tm)
        {
            case BrushOptions.TimeMode.Fast:
                return CountDownShort;
            case BrushOptions.TimeMode.Slow:
                return CountDownLong;
        }

        return CountDown;
    }

    protected override void OnReceiveLineInfo(LineInformation v)
    {
        CheckInvisible(DrawHelpers.SpawnDrawElement(v, DGPlayer.LocalPlayer.Color, LineParent));
    }
}
