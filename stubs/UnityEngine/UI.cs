// Stand-in for Unity's UI (a plain stand-in: nothing is drawn). Each element holds its state;
// Button.onClick runs its listeners when clicked or invoked.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Select does nothing in this stub, unlike Unity, which makes the element the EventSystem's
    /// selected object.
    /// </summary>
    public class Graphic : Behaviour
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public Material materialForRendering { get; } = new Material();
        [field: SerializeField] public Sprite sprite { get; set; }
        [field: SerializeField] public float fillAmount { get; set; } = 1f;
    }

    public class Text : Graphic
    {
        [field: SerializeField] public string text { get; set; } = "";
    }

    public class Selectable : Behaviour
    {
        [field: SerializeField] public bool interactable { get; set; } = true;
        public void Select() { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();
        public bool isOn
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class InputField : Selectable
    {
        [field: SerializeField] public string text { get; set; } = "";
        /// <summary>
        /// ActivateInputField does nothing here, unlike Unity, which focuses the field for typing.
        /// </summary>
        public void ActivateInputField() { }
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition { get; set; }
    }

    public class LayoutGroup : Behaviour { }
    public class VerticalLayoutGroup : LayoutGroup { }
}
