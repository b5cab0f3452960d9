using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen shown while the players connect to the game: it shows the avatar of the player who
/// arrived last, in that player's colour.
/// </summary>
public class WaitConnectScreen : MonoBehaviour
{
    public Image Avatar;

    public void SetNextAvatar(Color color, GlobalVars.PlayerType type)
    {
        Avatar.sprite = Bootstrap.AvatarDictionary[type];
        Avatar.color = color;
    }
}
