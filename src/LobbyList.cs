/*
 * Browser for public lobbies. SetActive shows the panel, restarts a timer that requests the public
 * lobby list again, and matches entries to the given lobbies by ID: gone ones are destroyed, kept
 * ones updated and new ones spawned. Entries report selection through SetCurrent, and Ok joins the
 * selected lobby. Ok and Cancel both stop the timer and hide the panel.
 */
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;

public class LobbyList
    : MonoBehaviour
{
    public LobbyListEntry Current;
    public GameObject Entry;
    public Transform Parent;
    public static LobbyList Instance;
    public Timer timer;

    private Dictionary<CSteamID, LobbyListEntry> CurrentEntries = new Dictionary<CSteamID, LobbyListEntry>();

    public void Awake()
    {
        Instance = this;
    }

    public void SetActive(List<(CSteamID LobbyID, string LobbyName, string ChosenWordlist, int CurrentPlayers)> lobbies)
    {
        gameObject.SetActive(true);

        // Each call restarts the timer, whose callback requests the list again with the active
        // language.
        timer.Activate(20,
            () => SteamLobbyHandler.Instance.RequestPublicMatch(false, Localisation.ActiveLanguage));

        // The keys are copied to a list so entries can be removed while iterating.
        foreach (var id in CurrentEntries.Keys.ToList())
        {
            if (!lobbies.Exists(x => x.LobbyID == id))
            {
                Destroy(CurrentEntries[id].gameObject);
                CurrentEntries.Remove(id);
            }
        }

        foreach (var l in lobbies)
        {
            if (CurrentEntries.TryGetValue(l.LobbyID, out var entry))
            {
                entry.Initialise(this, l.LobbyID, l.LobbyName, l.CurrentPlayers, l.ChosenWordlist);
            }
            else
            {
                GameObject instance = Instantiate(Entry, Parent);
                var lobbyEntry = instance.GetComponent<LobbyListEntry>();
                lobbyEntry.Initialise(this, l.LobbyID, l.LobbyName, l.CurrentPlayers, l.ChosenWordlist);
                CurrentEntries[l.LobbyID] = lobbyEntry;
            }
        }
    }

    public void SetCurrent(LobbyListEntry curr)
    {
        // The previous selection loses its highlight, while selecting the same entry again keeps
        // it.
        if (Current != null && Current != curr)
        {
            Current.Deactivate();
        }

        Current = curr;
    }

    public void Ok()
    {
        gameObject.SetActive(false);

        if (Current == null)
        {
            // With nothing selected, Ok just closes the panel.
            Cancel();
            return;
        }

        SteamLobbyHandler.Instance.JoinLobby(Current.LobbyId);

        // Current is not cleared, so it still refers to the joined entry afterwards.
        Cancel();
    }

    public void Cancel()
    {
        timer.Deactivate();
        gameObject.SetActive(false);
    }
}
