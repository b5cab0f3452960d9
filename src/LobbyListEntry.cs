/*
 * One row of the lobby list showing name, player count and word list, with its background image
 * used as the highlight. The first click selects and highlights the row, and a click while it is
 * highlighted joins through the parent's Ok.
 */
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LobbyListEntry
    : MonoBehaviour
{
    public TextMeshProUGUI LobbyName;
    public TextMeshProUGUI PlayerCount;
    public TextMeshProUGUI ChosenWordlist;
    public Image BG;

    public CSteamID LobbyId = CSteamID.Nil;

    private LobbyList parent;

    public void Click()
    {
        parent.SetCurrent(this);

        if (BG.enabled)
        {
            parent.Ok();
        }
        else
        {
            BG.enabled = true;
        }
    }

    public void PointerExit()
    {
        // Clearing on exit keeps the highlight only on the selected row.
        if (parent.Current != this)
        {
            BG.enabled = false;
        }
    }

    public void Initialise(LobbyList parent, CSteamID lobbyId, string lobbyname, int currentPlayers, string wordlist)
    {
        // Has to run before Click or PointerExit, since both use parent.
        this.parent = parent;
        this.LobbyId = lobbyId;
        LobbyName.text = lobbyname;
        PlayerCount.text = $"{currentPlayers}/16";
        ChosenWordlist.text = wordlist;
    }

    public void Deactivate()
    {
        BG.enabled = false;
    }
}
