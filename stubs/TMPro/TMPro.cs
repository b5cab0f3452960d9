// Stand-in for TextMesh Pro (a plain stand-in: nothing is drawn). The texts hold their state; the
// text bounds are a rough size from the text's length.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        [field: SerializeField] public string text { get; set; } = "";
        public Bounds textBounds => new Bounds { size = new Vector3((text ?? "").Length * 10f, 20f) };
        public void ForceMeshUpdate() { }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        [field: SerializeField] public string text { get; set; } = "";
        public void ActivateInputField() { }
    }
}

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 size;
    }
}
