/*
 * Builds and plays the end-of-game standings. SetUp splits players into three groups: those tied
 * on the top score, those tied on the next score, and everyone else. It spawns a hidden row for
 * each player and a hidden divider for each non-empty group, then starts Animate, which reveals
 * the groups lowest first with rising applause. Ranking and lastScore carry over between Spawn
 * calls, so the groups must be spawned in ascending score order. After the winners appear, a
 * ten-second Timer starts, and on the server it ends in ReturnLobby.
 */
using Mirror;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndingScreen : MonoBehaviour
{

    public GameObject EndingPlayer, Divider;
    public Transform ListParent;
    public DGAudioSource ApplauseSource;
    public AudioClip LowClap, MidClap, HighClap;
    public Timer Timer;

    private List<EndingPlayer> thirdOrdered, secondOrdered, firstOrdered;
    private GameObject firstDiv, secondDiv, thirdDiv;

    /// <summary>
    /// EndingRunning is true from SetUp until Leave or ReturnLobby, and ReturnLobby also sets
    /// SecondRound.
    /// </summary>
    public static bool EndingRunning, SecondRound;

    private int Ranking;
    private int lastScore;

    public struct EndingPlayerInfo
    {
        public GlobalVars.PlayerType Type;
        public GlobalVars.PlayerColor Color;
        public string Nick;
        public short Trophies;
    }

    public void SetUp(EndingPlayerInfo[] infos, bool compressed)
    {
        gameObject.SetActive(true);
        EndingRunning = true;
        // int.MaxValue makes the first spawned row always decrement Ranking.
        lastScore = int.MaxValue;

        // Starts one above the number of distinct scores, so the dense rank counts down to 1 for
        // the top score. For scores 10, 10, 7, 5, 3 it starts at 5.
        Ranking = infos.Select(x => x.Trophies).Distinct().Count() + 1;

        List<EndingPlayerInfo> sorted = infos.OrderByDescending(x => x.Trophies).ToList();

        List<EndingPlayerInfo> firsts = new(), seconds = new(), thirds = new();

        thirdOrdered = new();
        secondOrdered = new();
        firstOrdered = new();

        int currentTrophies = sorted[0].Trophies;

        // infos must be non-empty. The loop leaves index at the first player below the top score,
        // or at Count if everyone is tied.
        int index = 0;
        for (index = 0; index < sorted.Count; index++)
        {
            if (sorted[index].Trophies != currentTrophies) break;

            firsts.Add(sorted[index]);
        }

        if (index < sorted.Count)
        {
            currentTrophies = sorted[index].Trophies;

            for (int i = index; i < sorted.Count; i++)
            {
                if (sorted[i].Trophies != currentTrophies) break;

                seconds.Add(sorted[i]);
                index = i;
            }
        }

        // index ends on the last runner-up, so this step moves it to the first remaining player.
        // If everyone tied for first, it passes Count and no thirds are added.
        index++;

        if (index < sorted.Count)
        {
            currentTrophies = sorted[index].Trophies;

            for (int i = index; i < sorted.Count; i++)
            {
                thirds.Add(sorted[i]);
            }
        }

        Spawn(thirds, thirdOrdered, compressed);
        if (thirdOrdered.Count > 0)
        {
            thirdDiv = Instantiate(Divider, ListParent);
            thirdDiv.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = Localisation.Active.HonorableMentions;
            thirdDiv.SetActive(false);
        }

        Spawn(seconds, secondOrdered, compressed);
        if (secondOrdered.Count > 0)
        {
            secondDiv = Instantiate(Divider, ListParent);
            secondDiv.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = Localisation.Active.RunnerUp;
            secondDiv.SetActive(false);
        }

        Spawn(firsts, firstOrdered, compressed);
        firstDiv = Instantiate(Divider, ListParent);
        firstDiv.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = Localisation.Active.Victors;
        firstDiv.SetActive(false);

        StartCoroutine(Animate());
    }

    public void Leave()
    {
        EndingRunning = false;

        // The flag is set before DisconnectBoth, so it is already in place while the disconnect
        // runs.
        LobbyManager.DeliberateDisconnect = true;
        LobbyManager.DisconnectBoth();
        GlobalVars.Reset();

        SceneManager.LoadScene(0);
    }

    private void Spawn(List<EndingPlayerInfo> infos, List<EndingPlayer> order, bool compressed)
    {
        // Walks the group backwards, so rows are created from the lowest score up, and lowers
        // Ranking whenever the score changes. For 10, 10, 7, 5, 3 the rows get ranks 4, 3, 2, 1,
        // 1.
        for (int i = infos.Count - 1; i > -1; i--)
        {
            EndingPlayerInfo currentInfo = infos[i];
            EndingPlayer player = Instantiate(EndingPlayer, ListParent).GetComponent<EndingPlayer>();

            if (currentInfo.Trophies != lastScore) Ranking--;
            
            player.Set(Ranking, currentInfo.Color, currentInfo.Nick, currentInfo.Trophies, compressed);

            lastScore = currentInfo.Trophies;

            player.gameObject.SetActive(false);
            order.Add(player);
        }
    }

    private IEnumerator Animate()
    {
        float remainingTime;
        if (thirdOrdered.Count > 0)
        {
            ApplauseSource.PlayOneShot(LowClap, 0.2f);
            
            // Pads this phase to about 5 seconds. With three players there are 0.6 s of reveals,
            // then 4.4 s of waiting.
            remainingTime = 5f - thirdOrdered.Count * 0.2f;
            foreach (var player in thirdOrdered)
            {
                player.Activate();
                yield return new WaitForSeconds(0.2f);
            }

            thirdDiv.SetActive(true);

            yield return new WaitForSeconds(remainingTime);
        }

        if (secondOrdered.Count > 0)
        {
            ApplauseSource.PlayOneShot(MidClap, 0.3f);
            
            // Same padding, but to about 8.5 seconds.
            remainingTime = 8.5f - secondOrdered.Count * 0.2f;
            foreach (var player in secondOrdered)
            {
                player.Activate();
                yield return new WaitForSeconds(0.2f);
            }

            secondDiv.SetActive(true);

            yield return new WaitForSeconds(remainingTime);
        }

        ApplauseSource.PlayOneShot(HighClap, 0.4f);
        foreach (var player in firstOrdered)
        {
            player.Activate();
            yield return new WaitForSeconds(0.2f);
        }

        firstDiv.SetActive(true);

        // Only the server passes ReturnLobby as the Timer callback, while clients pass null, so
        // the return to the lobby comes from the server alone.
        if (DGPlayer.LocalPlayer.isServer) Timer.Activate(10, ReturnLobby, false);
        else                               Timer.Activate(10, null, false);
    }

    public static void ReturnLobby()
    {
        SecondRound = true;
        EndingRunning = false;
        GlobalVars.Reset();
        ReconnectManager.Reset();
        // Global and reconnect state are reset before the server changes scene to Lobby.
        LobbyManager.s_Singleton.ServerChangeScene("Lobby");
    }
}
