/*
 * Pauses and resumes the networked game. Server-side Pause, Play and PauseNoVisuals set the static
 * Paused flag and broadcast RpcSetPause. On each client that call sets the time scale to 0 or 1,
 * toggles the local block screen and background music, and on resume ends any reconnect wait.
 * MyPause must be set by OnStartLocalPlayer before the RPC arrives.
 */
using UnityEngine;
using Steamworks;
using Mirror;

public class GamePause : NetworkBehaviour
{
    public GameObject BlockScreen;
    public GameObject PauseButton;
    public GameObject PlayButton;

    public static bool Paused;
    static GamePause MyPause;

    public static GamePause Instance;

    public override void OnStartClient()
    {
        Paused = false;
        PauseButton.SetActive(isServer);
        PlayButton.SetActive(isServer);
    }

    public override void OnStartLocalPlayer()
    {
        MyPause = this;

        if (isServer)
        {
            Instance = this;
        }
    }

    public void Pause()
    {
        Paused = true;
        RpcSetPause(Paused, true);
    }

    public void Play()
    {
        Paused = false;
        RpcSetPause(Paused, true);
    }

    public void PauseNoVisuals()
    {
        Paused = true;
        RpcSetPause(Paused, false);
    }


    [ClientRpc]
    protected void RpcSetPause(bool val, bool showVisuals)
    {
        Time.timeScale = val? 0f : 1f;

        Paused = val;

        if (showVisuals)
        {
            // Goes through MyPause, the local player's component, rather than the component that
            // received the RPC.
            MyPause.BlockScreen.SetActive(val);
        }
        
        if (val)
        {
            DGAudioSource.PauseAllBGM();
        }
        else
        {
            DGAudioSource.UnpauseAllBGM();

            // Edge case: If a player unpauses the game when the cursor is over a button
            // the button won't cancel the highlight and recognize the click otherwise.
            DGPlayer.LocalPlayer.SetButtonExited();

            ReconnectManager.Instance.EndWaitForReconnect();
        }
    }
}
