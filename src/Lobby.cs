/*
 * Scene-level lobby controller reached through a static Instance. It handles lobby button audio,
 * invites, kicking and disconnecting. It also decides whether a game may start with fewer than
 * four players. Awake resets that override, closes any pending wait box from SteamLobbyHandler,
 * and shows the not-enough-players prompt if ReturnNotEnoughPlayers was set before the lobby
 * loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Lobby : MonoBehaviour
{
    public static Lobby Instance; //should be assigned in awake

    public Button ReadyButton;
    public Button UnreadyButton;
    public Button CustomWordSelector;
    public LockLobby LockLobbyButton;
    public TextMeshProUGUI CustomWordList;
    public AudioClip ClickSound;
    public DGAudioSource audioSource;
    public GameObject VoteGameModeButton;
    public GameObject KickPrompt;
    public GameObject NotEnoughPlayersPrompt;
    public BrushOptions BrushOptions;

    public static System.Action KickConnection;

    /// <summary>
    /// Reset in every Awake, so the override lasts for one lobby visit.
    /// </summary>
    private static bool allowLessThanFour;
    public static bool ReturnNotEnoughPlayers;

    /// <summary>
    /// Running in the editor allows starting with fewer players even without the override.
    /// </summary>
    public static bool LowPlayerStartAllowed => allowLessThanFour || Application.isEditor;

    private void Update()
    {
        // Holding M, K and J together sets the override, which stays set until the next Awake.
        if (Input.GetKey(KeyCode.M) && Input.GetKey(KeyCode.K) && Input.GetKey(KeyCode.J))
        {
            Debug.Log("Debug override, allowing less than four players");
            allowLessThanFour = true;
        }
    }

    void Awake()
    {
        Instance = this;
        allowLessThanFour = false;

        if (SteamLobbyHandler.CurrentCancelWaitBox != null)
        {
            SteamLobbyHandler.CurrentCancelWaitBox();
        }

        if (ReturnNotEnoughPlayers)
        {
            // Cleared before showing, so each setting of the flag shows the prompt once.
            ReturnNotEnoughPlayers = false;

            NotEnoughPlayersPrompt.SetActive(true);
        }
    }

    public void ClickDisconnect()
    {
        audioSource.PlayOneShot(ClickSound);
        // Disconnect is handed to the confirmation prompt as its callback rather than called here.
        BoxManager.Instance.ShowPromptBox(Localisation.Active.UIExitLobby, Disconnect);
    }

    public void Kick()
    {
        if (KickConnection != null)
        {
            KickConnection();
        }
    }

    public void Disconnect()
    {
        LobbyManager.DeliberateDisconnect = true;
        LobbyManager.DisconnectBoth();
        
        // Skips reloading the menu scene when it is already active.
        if (SceneManager.GetActiveScene().name != "Menu")
        {
            SceneManager.LoadScene("Menu");
        }
    }

    public void Invite()
    {
        audioSource.PlayOneShot(ClickSound);
        SteamLobbyHandler.Instance.InviteFriends();
    }

    public void MenuClick()
    {
        audioSource.PlayOneShot(ClickSound);
    }
}
