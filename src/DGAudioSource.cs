/*
 * Wraps a Unity AudioSource and scales its volume by the global sound or music volume, depending
 * on its type. Each instance registers itself in a static list on Start. SettingsChanged walks
 * that list to pause, stop or unpause sources and to rescale their volumes. PauseAllBGM remembers
 * which music sources were playing and pauses them, and UnpauseAllBGM resumes that same set. Play
 * and PlayOneShot do nothing while the matching global volume is at or below 0.01.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DGAudioSource : MonoBehaviour
{
    public AudioSource WrappedAudioSource;
    public AudioType AudioSourceType = AudioType.Sound;
    /// <summary>
    /// Unity's overloaded == makes destroyed components compare equal to null, so RemoveAll prunes
    /// them before each walk.
    /// </summary>
    static List<DGAudioSource> audioSources = new List<DGAudioSource>();
    /// <summary>
    /// The volume set on the wrapped source before Start. Later volumes are this value times the
    /// global volume.
    /// </summary>
    private float originalVolume;

    /// <summary>
    /// Holds only the music sources that were playing at the last PauseAllBGM call, and is replaced
    /// on each call.
    /// </summary>
    static private List<DGAudioSource> pausedAudioSources;

    public void CreateAudioSource()
    {
        WrappedAudioSource = gameObject.AddComponent<AudioSource>();
    }

    public static void SettingsChanged()
    {
        audioSources.RemoveAll(a => a == null);
        foreach (DGAudioSource audio in audioSources)
        {
            if (audio.CheckOk)
            {
                audio.WrappedAudioSource.UnPause();
            }
            else
            {
                // Muted looping sources are paused so a later unmute can resume them. Non-looping
                // sources are stopped.
                if (audio.loop)
                {
                    audio.WrappedAudioSource.Pause();
                }
                else
                {
                    audio.WrappedAudioSource.Stop();
                }
            }
            audio.AdjustVolume();
        }
    }

    public static void PauseAllBGM()
    {
        pausedAudioSources = new List<DGAudioSource>();

        audioSources.RemoveAll(a => a == null);
        foreach (DGAudioSource audio in audioSources.Where(x => x.AudioSourceType == AudioType.BGM))
        {
            if (audio.isPlaying)
            {
                pausedAudioSources.Add(audio);
                audio.WrappedAudioSource.Pause();
            }
        }
    }

    public static void UnpauseAllBGM()
    {
        if (pausedAudioSources != null)
        {
            foreach (DGAudioSource audio in pausedAudioSources.Where(x => x != null))
            {
                audio.WrappedAudioSource.UnPause();
            }
        }
    }

    void Start()
    {
        // Adds a bare AudioSource when none was assigned, so the property accessors below have a
        // target.
        if (WrappedAudioSource == null)
        {
            CreateAudioSource();
        }
        audioSources.Add(this);
        // Halts a play-on-awake source that has already started while its volume type is muted.
        if (WrappedAudioSource != null && WrappedAudioSource.playOnAwake && !CheckOk)
        {
            if (loop)
            {
                WrappedAudioSource.Pause();
            }
            else
            {
                WrappedAudioSource.Stop();
            }
        }
        // Must be captured before AdjustVolume, which overwrites the source volume with the scaled
        // value.
        originalVolume = WrappedAudioSource.volume;
        AdjustVolume();
    }

    private float AdjustVolume()
    {
        float trueSoundVolume = AudioSourceType == AudioType.Sound ? GlobalVars.SoundVolume : GlobalVars.MusicVolume;
        // For example, an original volume of 0.8 with a global volume of 0.5 gives 0.4.
        volume = trueSoundVolume * originalVolume;
        return volume;
    }

    private float AdjustVolumeOneShot(float oneShotVol)
    {
        float trueSoundVolume = AudioSourceType == AudioType.Sound ? GlobalVars.SoundVolume : GlobalVars.MusicVolume;
        return trueSoundVolume * oneShotVol;
    }

    public void Play()
    {
        if (CheckOk)
        {
            WrappedAudioSource.Play();
        }
    }

    public void PlayOneShot(AudioClip clip, float volume = 1f)
    {
        if (CheckOk)
        {
            // Reuses the one wrapped source, so any current clip is cut off. The clip, loop flag
            // and scaled volume set here stay on the source afterwards.
            WrappedAudioSource.Stop();
            WrappedAudioSource.loop = false;
            WrappedAudioSource.clip = clip;
            WrappedAudioSource.volume = AdjustVolumeOneShot(volume);
            WrappedAudioSource.Play();
        }
    }

    public void PlayDelayed(float delay)
    {
        // Invoke calls Play by name after the delay, so the mute check runs when it fires, not
        // now.
        Invoke("Play", delay);
    }

    /// <summary>
    /// True when this source's type has a global volume above 0.01. Any type other than Sound or
    /// BGM always gives false.
    /// </summary>
    bool CheckOk { get { return AudioSourceType == AudioType.Sound && GlobalVars.SoundVolume>0.01f || AudioSourceType == AudioType.BGM && GlobalVars.MusicVolume>0.01f; } }

    public float volume{get{return WrappedAudioSource.volume;}set{WrappedAudioSource.volume=value;}}
    public float spatialBlend{get{return WrappedAudioSource.spatialBlend;}set{WrappedAudioSource.spatialBlend=value;}}
    public AudioClip clip { get { return WrappedAudioSource.clip; } set { WrappedAudioSource.clip = value;} }
    public AudioRolloffMode rolloffMode { get { return WrappedAudioSource.rolloffMode; } set { WrappedAudioSource.rolloffMode = value; } }
    public float maxDistance { get { return WrappedAudioSource.maxDistance; } set { WrappedAudioSource.maxDistance = value; } }
    public bool loop { get { return WrappedAudioSource.loop; } set { WrappedAudioSource.loop = value; } }
    public float pitch { get { return WrappedAudioSource.pitch; } set { WrappedAudioSource.pitch = value; } }
    public bool isPlaying { get { return WrappedAudioSource.isPlaying; } }

    public void Stop()
    {
        WrappedAudioSource.Stop();
    }
}
