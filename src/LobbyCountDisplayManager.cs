/*
 * Counts open lobbies for each language, one search at a time. ReloadAll hides every counter and
 * starts a search for the first displayer's language. Each result passed to ReceiveLobbyCount
 * primes the current displayer and starts the next search. After the last one, the loading UI
 * hides and all counts appear together. The state is static, so only the latest instance is
 * driven.
 */
using TMPro;
using UnityEngine;

public class LobbyCountDisplayManager : MonoBehaviour
{
    public LobbyCountDisplayer[] LobbyCountDisplayers;
    public GameObject Hourglass;
    public GameObject Button;
    public TextMeshProUGUI Progress;

    private static int current;
    private static LobbyCountDisplayManager instance;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // The first search starts after a short delay rather than immediately in Start.
        Invoke(nameof(ReloadAll), 0.1f);
    }

    private void SetLoading(bool loading)
    {
        Hourglass.SetActive(loading);
        Button.SetActive(!loading);
        MenuClicks.Instance.SetJoineable(!loading);
        Progress.enabled = loading;
    }

    private void SetProgress()
    {
        // With 2 of 5 displayers done, this shows "40%".
        Progress.text = string.Format("{0}%", (int)((float)current / LobbyCountDisplayers.Length * 100f));
    }

    public void ReloadAll()
    {
        current = 0;

        foreach (var l in LobbyCountDisplayers)
        {
            l.InRefresh();
        }

        ProcessNext();
    }

    private static void ProcessNext()
    {
        instance.SetLoading(true);
        instance.SetProgress();
        // The language enum is sent as a byte.
        SteamLobbyHandler.Instance.LookForLobby((byte)instance.LobbyCountDisplayers[current].MyLang);
    }

    public static bool ReceiveLobbyCount(int n)
    {
        // A result arriving after all displayers are done is not used. Loading ends, joining is
        // re-enabled, and false tells the caller the count was ignored.
        if (current >= instance.LobbyCountDisplayers.Length)
        {
            instance.SetLoading(false);
            MenuClicks.Instance.SetJoineable(true);
            return false;
        }

        instance.LobbyCountDisplayers[current].Prime(n);

        current++;
        if (current >= instance.LobbyCountDisplayers.Length)
        {
            instance.SetLoading(false);
            
            foreach (var l in instance.LobbyCountDisplayers)
            {
                l.Reveal();
            }
        }
        else
        {
            ProcessNext();
        }

        return true;
    }
}
