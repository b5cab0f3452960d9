/*
 * Shows a prompt with the given word; Cancel or Ok passes false or true to the Accept callback,
 * then hides the prompt.
 */
using System;
using UnityEngine;

public class AcceptCustomWordPrompt : MonoBehaviour
{
    public GameObject Prompt;
    public TMPro.TextMeshProUGUI PromptText;
    public Action<bool> Accept;

    public void Activate(string word)
    {
        PromptText.text = word;
        Prompt.SetActive(true);
    }

    public void Cancel()
    {
        Accept(false);
        Prompt.SetActive(false);
    }
    public void Ok()
    {
        Accept(true);
        Prompt.SetActive(false);
    }
}
