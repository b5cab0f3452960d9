/*
 * Fills one row of the end-of-game standings. Set writes the rank, nick and trophy count in the
 * player's colour and adds one Trophy icon per trophy, up to MaxTrophys. Activate reveals the row
 * and plays a random clip.
 */
using Mirror;
using System;
using UnityEngine;

public class EndingPlayer : MonoBehaviour
{
    public TMPro.TextMeshProUGUI Rank, Nick, Counter;
    public GameObject Glyph;
    public Transform TrophyParent;
    public int MaxTrophys;
    public GameObject Trophy;
    public DGAudioSource audioSource;
    public AudioClip[] clips;

    public void Activate()
    {
        gameObject.SetActive(true);

        audioSource.PlayOneShot(clips.RandomElement(), 0.2f);
    }

    public void Set(int rank, GlobalVars.PlayerColor color, string nick, short trophies, bool compressed)
    {
        Rank.text = $"{rank}.";
        Rank.color = GlobalVars.GetTonedColor(color, GlobalVars.ColorTone.Normal);

        Nick.text = nick;
        Nick.color = GlobalVars.GetTonedColor(color, GlobalVars.ColorTone.Normal);

        Counter.text = trophies.ToString();
        Counter.color = GlobalVars.GetTonedColor(color, GlobalVars.ColorTone.Normal);

        // Only the icon count is compressed, because the counter is already set to the full
        // number. Integer division means 130 trophies give 6 icons and 19 give none.
        if (compressed) trophies /= 20;

        Glyph.SetActive(trophies > MaxTrophys);
        for (int i = 0; i < Math.Min(trophies, MaxTrophys); i++)
        {
            Instantiate(Trophy, TrophyParent);
        }
    }
}
