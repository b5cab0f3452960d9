/*
 * Modal prompt for typing a word. Activate empties and focuses the field, hides OK and shows the
 * panel, and typing reveals OK once there is text. OK hands the typed text, and Cancel an empty
 * string, to the SendWord callback before hiding the panel. SendWord must be assigned before
 * either is used.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TypeWordPrompt : MonoBehaviour
{
    public GameObject Prompt;
    public GameObject OkButton;

    public TMP_InputField InputField;

    public TextMeshProUGUI PromptText;

    public Action<string> SendWord;

    public void Activate(string nick)
    {
        PromptText.text = Localisation.Active.PleaseTypeNeighbourWord(nick);
        Activate();
    }

    public void Activate()
    {
        InputField.text = string.Empty;
        InputField.Select();

        OkButton.SetActive(false);

        Prompt.SetActive(true);
    }

    public void Cancel()
    {
        SendWord(string.Empty);

        Prompt.SetActive(false);
    }

    public void Ok()
    {
        SendWord(InputField.text);

        Prompt.SetActive(false);
    }

    public void OnTyped()
    {
        OkButton.SetActive(InputField.text.Length > 0);
    }
}
