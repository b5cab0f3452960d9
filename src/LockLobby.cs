/*
 * Toggles whether a networked lobby is open and shows a locked or unlocked sprite on its button.
 * The flag is a Mirror SyncVar whose hook swaps the sprite when a new value syncs.
 */
using Mirror;
using UnityEngine;
using UnityEngine.UI;

public class LockLobby : NetworkBehaviour {

    [SyncVar(hook = nameof(ConfigureLobbyLocked))]
    public bool LobbyOpen = true;

    public Button LobbyLockButton;
    public Image ButtonImage;
    public Sprite Locked;
    public Sprite Unlocked;

    public override void OnStartServer() {
        LobbyLockButton.interactable = true;
    }

    public override void OnStartClient() {
        //hide for private matches
        LobbyLockButton.gameObject.SetActive(!SteamLobbyHandler.Instance.PrivateMatch);
    }

    public void ClickLobby() {
        LobbyOpen = !LobbyOpen;
        SteamLobbyHandler.Instance.SetLobbyOpen(LobbyOpen);
        // Calls the hook directly so the clicking side's sprite changes at once; !LobbyOpen stands
        // in for the previous value.
        ConfigureLobbyLocked(!LobbyOpen, LobbyOpen);
    }

    private void ConfigureLobbyLocked(bool oldValue, bool open) {
        ButtonImage.sprite = open ? Unlocked : Locked;
    }
}
