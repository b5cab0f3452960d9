/// <summary>
/// Which volume setting a DGAudioSource follows.
/// </summary>
public enum AudioType
{
    Sound,
    BGM
}
