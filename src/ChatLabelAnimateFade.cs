/*
 * Fades out a chat label. Each time the object is enabled it waits ten seconds, then lowers the
 * CanvasGroup alpha from 1 to 0 over about one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChatLabelAnimateFade : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(Animate());
    }

    private IEnumerator Animate()
    {
        CanvasGroup g = GetComponent<CanvasGroup>();

        yield return new WaitForSeconds(10);

        float passed = 0f;

        while(passed < 1f)
        {
            passed += Time.deltaTime;
            g.alpha = 1f - passed;
            yield return null;
        }
    }
}
