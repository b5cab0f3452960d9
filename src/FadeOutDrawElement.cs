/*
 * Fades a Shapes line or disc to fully transparent over 1.5 seconds once FadeOut is called, then
 * disables itself.
 */
using UnityEngine;
using Shapes;

public class FadeOutDrawElement : MonoBehaviour
{
    private ShapeRenderer sr;

    private Color origin;
    private Color target;
    private float passed;

    /// <summary>
    /// Color.Lerp clamps its factor, so alpha stays at zero once passed exceeds 1.5.
    /// </summary>
    private void Update() {
        passed += Time.deltaTime;
        sr.Color = Color.Lerp(origin, target, passed / 1.5f);
        if (passed > 1.5f) {
            enabled = false;
        }
    }

    public void FadeOut() {
        Disc disc = GetComponent<Disc>();
        Polyline p = GetComponent<Polyline>();
        if (p != null) {
            sr = p;
        }
        else if (disc != null) {
            sr = disc;
        }
        origin = new Color(sr.Color.r, sr.Color.g, sr.Color.b, sr.Color.a);
        target = new Color(sr.Color.r, sr.Color.g, sr.Color.b, 0);
        passed = 0;
        enabled = true;
    }
}
