using UnityEngine;
using UnityEngine.UI;

public class AnimateSand : MonoBehaviour {

    public Image SandLine;

    // Update is called once per frame
    void Update () {
        // Scrolls the texture on a repeating cycle. The offset rises from -0.4 to just under 0.2,
        // then jumps back, once every second.
        SandLine.materialForRendering.SetTextureOffset("_MainTex", new Vector2(0, (Time.time*0.6f)%0.6f - 0.4f));
    }
}
