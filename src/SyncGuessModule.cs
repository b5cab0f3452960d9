/*
 * Chat-style guess log and input for a networked round. Incoming guesses and system messages are
 * appended as rich-text lines to one text block. The local player's typed guesses go to the server
 * through the local sync player's command. SetInput must enable input before Enter can submit,
 * because Update ignores keys while input is off.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SyncGuessModule : MonoBehaviour
{
    public TextMeshProUGUI Entries;
    public GameObject InputField;

    private bool inputActive;

    TMP_InputField InputFieldTMP
    {
        // The component is looked up on every access, not cached.
        get => InputField.GetComponent<TMP_InputField>();
    }

    public void ReceiveGuess(string nick, string content, bool hidden)
    {

        if (hidden)
        {
            // Hidden guesses are set in italics to mark them apart from plain guesses.
            Entries.text += $"<i>{nick}: {content}</i>\n";
        }
        else
        {
            Entries.text += $"{nick}: {content}\n";
        }
    }

    public void ReceiveSystemCall(string msg)
    {
        Entries.text += $"<b><color=#000000>{msg}</color></b>\n";
    }

    public void SetInput(bool active)
    {
        inputActive = active;
        InputField.SetActive(active);

        if (active)
        {
            InputFieldTMP.text = string.Empty;
            InputFieldTMP.ActivateInputField();
            InputFieldTMP.Select();
        }
    }

    public void Submit()
    {
        // Leading and trailing spaces are dropped. An empty or all-space entry sends nothing and
        // leaves the field as it is.
        string inputString = InputFieldTMP.text.Trim();
        if (!string.IsNullOrEmpty(inputString))
        {
            SyncDGPlayer.SyncLocalPlayer.CmdSendGuess(inputString);

            // After sending, the field is emptied and refocused so the next guess can be typed at
            // once.
            InputFieldTMP.text = string.Empty;
            InputFieldTMP.ActivateInputField();
            InputFieldTMP.Select();
        }
    }

    private void Update()
    {
        if (!inputActive) return;

        // Both the main Enter key and the keypad Enter submit.
        if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
            Submit();
    }
}
