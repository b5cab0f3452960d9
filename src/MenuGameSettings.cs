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

    /// <summary>
    /// Applies the settings saved in PlayerPrefs (the defaults when none was saved).
    /// </summary>
    private void Awake()
    {
        if (PlayerPrefs.HasKey("soundvolume"))
            GlobalVars.SoundVolume = PlayerPrefs.GetFloat("soundvolume");
        if (PlayerPrefs.HasKey("musicvolume"))
            GlobalVars.MusicVolume = PlayerPrefs.GetFloat("musicvolume");
        if (PlayerPrefs.HasKey("autoscreenshot"))
            AutoScreenshot = (ScreenShotOption)PlayerPrefs.GetInt("autoscreenshot");
    }

    /// <summary>
    /// The sound slider; playing sources follow at once.
    /// </summary>
    public void SetSoundVolume(float volume)
    {
        GlobalVars.SoundVolume = volume;
        PlayerPrefs.SetFloat("soundvolume", volume);
        DGAudioSource.SettingsChanged();
    }

    /// <summary>
    /// The music slider; playing sources follow at once.
    /// </summary>
    public void SetMusicVolume(float volume)
    {
        GlobalVars.MusicVolume = volume;
        PlayerPrefs.SetFloat("musicvolume", volume);
        DGAudioSource.SettingsChanged();
    }

    /// <summary>
    /// The auto-save dropdown of the settings: its index is the option.
    /// </summary>
    public void SetAutoScreenshot(int option)
    {
        AutoScreenshot = (ScreenShotOption)option;
        PlayerPrefs.SetInt("autoscreenshot", option);
    }
}
