/*
 * Shows the text at full alpha for VisibleTime seconds, then fades its alpha to zero over FadeTime
 * seconds and hides it, keeping the colour's RGB.
 */
using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// A short notice (the screenshot message): shown at full strength, then faded out.
/// </summary>
public class TextFade : MonoBehaviour
{
    public TextMeshProUGUI Text;
    public float VisibleTime = 1f;
    public float FadeTime = 1f;

    private void Awake()
    {
        Text.enabled = false;
    }

    public void StartFade()
    {
        // Cancels a fade under way, so each call restarts from full strength.
        StopAllCoroutines();
        StartCoroutine(Fade());
    }

    private IEnumerator Fade()
    {
        Color c = Text.color;
        Text.color = new Color(c.r, c.g, c.b, 1f);
        Text.enabled = true;
        yield return new WaitForSeconds(VisibleTime);

        float passed = 0f;
        while (passed < FadeTime)
        {
            passed += Time.deltaTime;
            // Clamp01 keeps alpha at zero if a frame overshoots.
            Text.color = new Color(c.r, c.g, c.b, 1f - Mathf.Clamp01(passed / FadeTime));
            yield return null;
        }
        Text.enabled = false;
    }
}
