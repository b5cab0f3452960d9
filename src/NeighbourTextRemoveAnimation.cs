using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// A neighbour label that changes with an animation: the old name is removed first (the empty
/// text is shown for RemoveTime seconds), then the new text appears.
/// </summary>
public class NeighbourTextRemoveAnimation : MonoBehaviour
{
    public TextMeshProUGUI Text;
    public float RemoveTime = 0.3f;

    public void SetText(string text, string emptyText)
    {
        StopAllCoroutines();
        StartCoroutine(Animate(text, emptyText));
    }

    private IEnumerator Animate(string text, string emptyText)
    {
        Text.text = emptyText;
        yield return new WaitForSeconds(RemoveTime);
        Text.text = text;
    }
}
