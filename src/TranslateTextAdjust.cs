/*
 * Translates like TranslateText, then fits the RectTransform to the new text.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TranslateTextAdjust : TranslateText
{
    public override void InformLanguageChanged()
    {
        base.InformLanguageChanged();
        var tmesh = GetComponent<TextMeshProUGUI>();
        // Rebuilds the mesh now so textBounds measures the new string.
        tmesh.ForceMeshUpdate();
        GetComponent<RectTransform>().sizeDelta = tmesh.textBounds.size;
    }
}
