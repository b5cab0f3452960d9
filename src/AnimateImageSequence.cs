/*
 * Cycles through Images while the object is active, showing one image at a time for 0.2 seconds
 * each. Disabling the object hides every image and stops the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimateImageSequence : MonoBehaviour {

    public Image[] Images;
    int idx;

    void OnEnable()
    {
        StartCoroutine(AnimateSequence());
    }

    IEnumerator AnimateSequence()
    {
        while(gameObject.activeInHierarchy)
        {
            // idx keeps its value across disable, so re-enabling resumes from the next image.
            Images[idx].enabled = false;
            idx = (idx+1) % Images.Length;
            Images[idx].enabled = true;
            yield return new WaitForSeconds(0.2f);
        }
    }

    void OnDisable()
    {
        foreach(Image i in Images)
        {
            i.enabled = false;
        }
        StopAllCoroutines();
    }
}
