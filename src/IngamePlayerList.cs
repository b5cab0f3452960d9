/*
 * Keeps one entry per Steam ID under Parent and shows the list only while Tab is held and at least
 * one player has been added. Disconnected players stay listed but faded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Steamworks;
using TMPro;
using Mirror;

public class IngamePlayerList : MonoBehaviour
{
    public GameObject UI;
    public GameObject Entry;
    public Transform Parent;

    private Dictionary<ulong, IngamePlayerListEntry> ContainedPlayers = new Dictionary<ulong, IngamePlayerListEntry>();

    public static IngamePlayerList CurrentList;
    private void Awake()
    {
        // The most recently awakened instance becomes CurrentList.
        CurrentList = this; 
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Tab) && ContainedPlayers.Count > 0)
        {
            UI.SetActive(true);
        }
        else
        {
            UI.SetActive(false);
        }
    }

    public void AddPlayer(ulong cid, string nick, GlobalVars.PlayerColor c)
    {
        // A duplicate ID is ignored, so the existing entry keeps its original nickname and color.
        if (!ContainedPlayers.ContainsKey(cid))
        {
            GameObject go = Instantiate(Entry, Parent);
            IngamePlayerListEntry new_entry = go.GetComponent<IngamePlayerListEntry>();
            ContainedPlayers[cid] = new_entry;
            new_entry.SetUp(cid, nick, c);
        }
    }

    public void InformDisconnect(ulong cid)
    {
        // An unknown ID does nothing.
        if (ContainedPlayers.TryGetValue(cid, out IngamePlayerListEntry entry))
        {
            entry.InformDisconnect();
        }
    }
}
