using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu's buttons. The buttons that join or look for a game are usable only while the
/// lobby counts are not loading.
/// </summary>
public class MenuClicks : MonoBehaviour
{
    public static MenuClicks Instance;

    public Button[] JoinButtons;

    private void Awake()
    {
        Instance = this;
    }

    public void SetJoineable(bool joinable)
    {
        foreach (Button button in JoinButtons)
        {
            button.interactable = joinable;
        }
    }
}
