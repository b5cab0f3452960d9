/*
 * Grows an object's local scale from OriginScale to one over AnimationTime seconds and can play a
 * sound first. Animate defers the start to OnEnable while the object is inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScaleAppear : MonoBehaviour {

    public Vector3 OriginScale;
    public float AnimationTime;

    public AudioClip Clip;
    public DGAudioSource audioSource;
    public float Volume;

    private bool yetToAnimate;

    public void Animate()
    {
        if (isActiveAndEnabled)
            StartCoroutine(Animation());
        else
            yetToAnimate = true;
    }

    private void OnEnable()
    {
        if(yetToAnimate)
        {
            yetToAnimate = false;
            StartCoroutine(Animation());
        }
    }

    IEnumerator Animation()
    {
        // Waits one frame before the sound and the scaling begin.
        yield return null;

        if (Clip != null)
        {
            audioSource.PlayOneShot(Clip, Volume);
        }

        float passed = 0f;
        while(passed < AnimationTime)
        {
            passed += Time.deltaTime;
            // On the last frame, passed / AnimationTime can exceed 1, but Lerp clamps, so the
            // scale ends exactly at one; an AnimationTime of 0 skips the loop and leaves the scale
            // unchanged.
            transform.localScale = Vector3.Lerp(OriginScale, Vector3.one, passed / AnimationTime);

            yield return null;
        }
    }
}
