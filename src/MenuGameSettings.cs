using UnityEngine;

/// <summary>
/// The menu's game settings.
/// </summary>
public class MenuGameSettings : MonoBehaviour
{
    /// <summary>
    /// Which presented drawings are saved as screenshots: none, all, or the player's own.
    /// </summary>
    public enum ScreenShotOption { Off, All, Own }

    public static ScreenShotOption AutoScreenshot = ScreenShotOption.Off;
}
