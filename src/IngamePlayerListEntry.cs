/*
 * Shows one player's nickname in their color with a button that opens the Steam overlay on that
 * player's profile, and fades the name to 20% opacity on disconnect.
 */
using UnityEngine;
using UnityEngine.UI;
using Steamworks;
using TMPro;

public class IngamePlayerListEntry : MonoBehaviour
{
    public TextMeshProUGUI Nick;
    public Button ProfileButton;

    public void SetUp(ulong steamID, string nick, GlobalVars.PlayerColor c)
    {
        ProfileButton.onClick.AddListener(() => SteamFriends.ActivateGameOverlayToUser("steamid", new CSteamID(steamID)));
        Nick.text = nick;
        Nick.color = GlobalVars.GetTonedColor(c, GlobalVars.ColorTone.Normal);
    }

    public void InformDisconnect()
    {
        Color c = Nick.color;
        c.a = 0.2f;
        Nick.color = c;
    }
}
