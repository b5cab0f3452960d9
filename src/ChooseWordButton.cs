using UnityEngine;
using TMPro;

public class ChooseWordButton : MonoBehaviour
{
    public byte Index;
    public TextMeshProUGUI Word;
    public ChooseWordModule ChooseWordModule;
    public void Submit()
    {
        // Disabled once chosen, so a second click sends nothing.
        if (enabled) ChooseWordModule.SendButton(Index);
    }

    public void SetText(string s) {
        Word.text = s;
    }
}
