/*
 * Lets the host choose between a chain mode and a sync mode in the lobby. Every client gets that
 * choice along with whether players may use their own words in it. State lives in the static
 * SyncMode and two PlayerPrefs settings. The host changes them through SetSyncMode and the toggle
 * callbacks, and each change ends in RpcSetSyncMode, which sets SyncMode on clients, updates
 * corner buttons and hints, and refreshes GameModeConditionalHide. A remote client that joins asks
 * for the current state through CmdRequestState.
 */
using Mirror;
using UnityEngine;
using UnityEngine.UI;

public class GameModeSwitcher
    : NetworkBehaviour
{
    [Scene]
    public string ChainScene;
    [Scene]
    public string SyncScene;
    public GameObject ChainCornerButton;
    public GameObject SyncCornerButton;
    public GameObject ChainDGPlayer;
    public GameObject SyncDGPlayer;
    public GameObject Hint;
    public GameObject ChainHint;
    public GameObject SyncHint;
    public GameObject Prompt;
    public Toggle AllowChainPlayerWordsToggle;
    public Toggle AllowSyncPlayerWordsToggle;
    public GameObject OwnWordsHintChain;
    public GameObject OwnWordsHintSync;

    /// <summary>
    /// Static, so it outlives this object and is read by other code. Clients get its value through
    /// RpcSetSyncMode.
    /// </summary>
    public static bool SyncMode = false;

    public static bool PersistentAllowChainPlayerWords
    {
        // A missing key reads as false, so own words are off until the host enables them.
        get => PlayerPrefs.HasKey("chainplayerwords") && PlayerPrefs.GetInt("chainplayerwords") == 1;
        set => PlayerPrefs.SetInt("chainplayerwords", value ? 1 : 0);
    }

    public static bool PersistentAllowSyncPlayerWords
    {
        get => PlayerPrefs.HasKey("syncplayerwords") && PlayerPrefs.GetInt("syncplayerwords") == 1;
        set => PlayerPrefs.SetInt("syncplayerwords", value ? 1 : 0);
    }

    public override void OnStartClient()
    {
        base.OnStartClient();

        if (isServer)
        {
            AllowChainPlayerWordsToggle.isOn = PersistentAllowChainPlayerWords;
            AllowSyncPlayerWordsToggle.isOn = PersistentAllowSyncPlayerWords;
        }
        else
        {
            CmdRequestState();
        }
    }

    [Command(requiresAuthority = false)]
    private void CmdRequestState()
    {
        // The second argument sends the own-words setting of the current mode. For example, with
        // SyncMode true the sync setting is sent and the chain one is ignored.
        RpcSetSyncMode(SyncMode, SyncMode ? PersistentAllowSyncPlayerWords : PersistentAllowChainPlayerWords);
    }

    public void Click()
    {
        // Only the host opens or closes the mode prompt, and the click sound plays only when
        // opening it.
        if (!isServer)
        {
            return;
        }

        if (Prompt.activeSelf)
        {
            Prompt.SetActive(false);
        }
        else
        {
            GetComponent<ClickSoundMenu>().ClickSound();
            Prompt.SetActive(true);
        }
    }

    public void ToggleChainOwnPlayerWords()
    {
        if (isServer)
        {
            PersistentAllowChainPlayerWords = AllowChainPlayerWordsToggle.isOn;
            RpcSetSyncMode(SyncMode, SyncMode ? PersistentAllowSyncPlayerWords : PersistentAllowChainPlayerWords);
        }
    }

    public void ToggleSyncOwnPlayerWords()
    {
        if (isServer)
        {
            PersistentAllowSyncPlayerWords = AllowSyncPlayerWordsToggle.isOn;
            RpcSetSyncMode(SyncMode, SyncMode ? PersistentAllowSyncPlayerWords : PersistentAllowChainPlayerWords);
        }
    }

    public void SetSyncMode(bool sync)
    {
        GetComponent<ClickSoundMenu>().ClickSound();
        Prompt.SetActive(false);

        // These two LobbyManager fields decide which gameplay scene and player prefab the next
        // game uses.
        LobbyManager.s_Singleton.GameplayScene = sync ? SyncScene : ChainScene;
        LobbyManager.s_Singleton.playerPrefab = sync ? SyncDGPlayer : ChainDGPlayer;

        SyncMode = sync;

        // SyncMode already equals sync here, so the own-words flag sent is the one for the new
        // mode.
        RpcSetSyncMode(sync, SyncMode ? PersistentAllowSyncPlayerWords : PersistentAllowChainPlayerWords);
        Lobby.Instance.BrushOptions.RecalculateSettings();
    }

    [ClientRpc]
    private void RpcSetSyncMode(bool sync, bool customWords)
    {
        SyncMode = sync;
        // Set reads the static SyncMode, so SyncMode has to be assigned before Set is called.
        Set(customWords);
        GameModeConditionalHide.Refresh();
    }

    public void EnterHover()
    {
        // The hover hint is for remote clients, since the host has the clickable prompt instead.
        if (!isServer)
        {
            Hint.SetActive(true);
        }
    }

    public void ExitHover()
    {
        if (!isServer)
        {
            Hint.SetActive(false);
        }
    }

    private void Set(bool ownWords)
    {
        ChainCornerButton.SetActive(!SyncMode);
        SyncCornerButton.SetActive(SyncMode);
        ChainHint.SetActive(!SyncMode);
        SyncHint.SetActive(SyncMode);
        // Both own-words hints get the same value, whichever mode is active.
        OwnWordsHintChain.SetActive(ownWords);
        OwnWordsHintSync.SetActive(ownWords);
    }
}
