/*
 * Scores a game's settings and shows a matching face sprite and localised difficulty label.
 * ConfigureFace adds weights for time mode, color mode, thick brush and stroke mode.
 * ParseDifficulty sorts the total into four levels, and SetFace picks the sprite by the level's
 * index.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static BrushOptions;

public class DifficultyFace : MonoBehaviour
{
    public Image Face;
    public TextMeshProUGUI Text;
    /// <summary>
    /// Indexed by FaceDifficulty order, so it needs at least four sprites: easy, normal, hard and
    /// very hard.
    /// </summary>
    public Sprite[] Faces;

    public void ConfigureFace(TimeMode gameTimeMode, GameColorMode allowedColorMode, bool allowThickBrush, SpecialMode specialStrokeMode)
    {
        // The total ranges from -5 (slow, multi or RGB color, thick brush, normal strokes) to 10
        // (fast, single color, no thick brush, invisible strokes).
        int difficulty = 0;

        switch (gameTimeMode)
        {
            case TimeMode.Slow:
                difficulty -= 2; break;
            case TimeMode.Normal:
                difficulty += 0; break;
            case TimeMode.Fast:
                difficulty += 5; break;
        }
        switch (allowedColorMode)
        {
            case GameColorMode.Single:
                difficulty += 0; break;
            case GameColorMode.Tone:
                difficulty += -1; break;
            case GameColorMode.Multi:
                difficulty += -2; break;
            case GameColorMode.RGB:
                difficulty += -2; break;
        }
        if (allowThickBrush)
        {
            difficulty += -1;
        }
        else
        {
            difficulty += 0;
        }
        switch (specialStrokeMode)
        {
            case SpecialMode.Normal:
                difficulty += 0; break;
            case SpecialMode.Invisible:
                difficulty += 5; break;
        }

        ParseDifficulty(difficulty);
    }

    void ParseDifficulty(int difficulty)
    {
        FaceDifficulty fd = FaceDifficulty.Easy;
        // For example, fast with RGB and a thick brush gives 5 - 2 - 1 = 2, which is Hard.
        // Reaching above 6 needs both fast and invisible. Totals of -1 and 0 are Normal, and -2 or
        // below is Easy.
        if (difficulty > 6)
        {
            fd = FaceDifficulty.VeryHard;
        }
        else if (difficulty > 0)
        {
            fd = FaceDifficulty.Hard;
        }
        else if (difficulty > -2)
        {
            fd = FaceDifficulty.Normal;
        }
        SetFace(fd);
    }

    void SetFace(FaceDifficulty fd)
    {
        Face.sprite = Faces[(int)fd];
        switch (fd)
        {
            case FaceDifficulty.Easy:
                Text.text = Localisation.Active.Easy;
                break;
            case FaceDifficulty.Normal:
                Text.text = Localisation.Active.Normal;
                break;
            case FaceDifficulty.Hard:
                Text.text = Localisation.Active.Difficult;
                break;
            case FaceDifficulty.VeryHard:
                Text.text = Localisation.Active.VeryDifficult;
                break;
        }
    }



    enum FaceDifficulty
    {
        Easy, Normal, Hard, VeryHard
    }
}
