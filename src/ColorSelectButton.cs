/*
 * Tints its own Image with the color mapped to its DrawColor on Awake, and on click shows its
 * selector and passes that color to the DrawModule found among its parents.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSelectButton : MonoBehaviour
{
    public GlobalVars.DrawColor Color;

    public GameObject Selector;

    Image Area => GetComponent<Image>();

    DrawModule DrawModule => GetComponentInParent<DrawModule>();

    private void Awake()
    {
        Area.color = GlobalVars.DrawColorDict[Color];
        GetComponent<Button>().onClick.AddListener(OnButtonClicked);
    }

    void OnButtonClicked()
    {
        Selector.SetActive(true);
        DrawModule.ChangeColor(Color);
    }
}
