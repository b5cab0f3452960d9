/*
 * Holds a static AudioLoader that plays the menu click clip at full volume through its
 * DGAudioSource.
 */
using UnityEngine;
using Mirror;
using TMPro;

/// This class is responsible for the global menu audio.
public class AudioLoader : MonoBehaviour {

    public static AudioLoader Instance;
    DGAudioSource audioSource;

    public AudioClip MenuClick;

    void Start()
    {
        // Only the first instance to start claims Instance and caches its source; later instances
        // leave both untouched.
        if(Instance == null)
        {
            Instance = this;
            audioSource = GetComponent<DGAudioSource>();
        }
    }

    public void MenuClickSound()
    {
        audioSource.PlayOneShot(MenuClick, 1.0f);
    }
}
