/*
 * Plays the menu click clip at full relative volume through the volume-scaled audio wrapper.
 */
using UnityEngine;

public class ClickSoundMenu : MonoBehaviour
{
    public DGAudioSource audioSource;
    public AudioClip MenuClick;

    public void ClickSound()
    {
        audioSource.PlayOneShot(MenuClick, 1);
    }
}
