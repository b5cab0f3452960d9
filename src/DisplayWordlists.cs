/*
 * Shares the host's custom word list names with clients, controlled by a setting the host keeps in
 * PlayerPrefs. On client start, the host applies the saved setting and broadcasts if sharing is
 * on. A remote client asks the server instead, and the server answers with the same broadcast. The
 * host's toggle saves the setting and then either broadcasts the names or tells every client to
 * hide the word selector. Clients receive only names and load placeholder lists from them.
 */
using Mirror;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DisplayWordlists
    : NetworkBehaviour
{
    public Toggle PublicWordListToggle;
    public GameObject SettingsItem;
    public CustomWordLoader WordLoader;

    private bool received = false;

    public bool PersistentPublicWordlists
    {
        // A missing key reads as false, so sharing stays off until the host turns it on.
        get => PlayerPrefs.HasKey("publicwordlist") && PlayerPrefs.GetInt("publicwordlist") == 1;
        set => PlayerPrefs.SetInt("publicwordlist", value ? 1 : 0);
    }

    public override void OnStartClient()
    {
        // Only the host sees this setting, but every client's toggle still shows the saved value.
        SettingsItem.SetActive(isServer);
        PublicWordListToggle.isOn = PersistentPublicWordlists;

        if (isServer)
        {
            if (PersistentPublicWordlists)
            {
                SyncWordlists();
            }
        }
        else
        {
            CmdRequestList();
        }
    }

    /// <summary>
    /// Any client may call this without owning the object. The server answers with a broadcast to
    /// all clients, not just the caller.
    /// </summary>
    [Command(requiresAuthority = false)]
    private void CmdRequestList()
    {
        if (PersistentPublicWordlists)
        {
            SyncWordlists();
        }
    }

    /// <summary>
    /// Does nothing on clients, so only the host's toggle changes the shared state.
    /// </summary>
    public void SetShowLists()
    {
        if (isServer)
        {
            PersistentPublicWordlists = PublicWordListToggle.isOn;

            if (PersistentPublicWordlists)
            {
                SyncWordlists();
            }
            else
            {
                RpcDisableWordlists();
            }
        }
    }

    private void SyncWordlists()
    {
        // Read once: reading the files again would drop the host's chosen list.
        if (!WordLoader.WordListNames.Any())
        {
            WordLoader.LoadFiles(setAvailable: true, selectAll: true);
        }
        var wordLists = WordLoader.WordListNames.ToArray();
        RpcSyncWordlists(wordLists);
    }

    [ClientRpc]
    private void RpcSyncWordlists(string[] availableLists)
    {
        // The host already loaded the real files, and the flag keeps repeat broadcasts from
        // reloading placeholder lists on clients until sharing is turned off.
        if (!isServer && !received)
        {
            received = true;
            WordLoader.LoadFilesDummy(availableLists);
            Lobby.Instance.CustomWordSelector.gameObject.SetActive(true);
        }
    }

    [ClientRpc]
    private void RpcDisableWordlists()
    {
        // Clearing the flag lets the next broadcast load the names again. The host keeps its
        // selector visible while clients hide theirs.
        received = false;
        Lobby.Instance.CustomWordSelector.gameObject.SetActive(isServer);
    }
}
