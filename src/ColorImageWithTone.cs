/*
 * Tints the attached Image in one of two ways: by a player color shaded with this object's tone,
 * or by a raw color, but only when the object is flagged as a thickness selector.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorImageWithTone : MonoBehaviour
{
    public GlobalVars.ColorTone Tone;

    public bool IsThicknessSelector;

    public void Color(GlobalVars.PlayerColor c)
    {
        GetComponent<Image>().color = GlobalVars.GetTonedColor(c, Tone);
    }

    public void Color(Color c)
    {
        if (IsThicknessSelector)
        {
            GetComponent<Image>().color = c;
        }
    }
}
