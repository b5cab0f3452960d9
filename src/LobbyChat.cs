/*
 * Lobby chat view. Typed text is sanitised and sent through the local LobbyPlayerInfo's command.
 * Received lines go into one ChatLine component with a sound, and the view scrolls to the bottom
 * at the end of the frame. System messages use the one-argument overload, which drops a message
 * equal to the previous one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LobbyChat
    : MonoBehaviour
{
    public static LobbyChat Instance;

    public TMP_InputField ChatInput;
    public ChatLine ChatText;
    /// <summary>
    /// Has to be assigned before Chat runs, since Chat sends through it.
    /// </summary>
    public LobbyPlayerInfo MyPlayer { get; set; }
    public ScrollRect ScrollRect;
    public DGAudioSource audioSource;
    public AudioClip ChatSound;
    
    private string last;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        EmptyChat();
    }

    private void Update()
    {
        if (!string.IsNullOrWhiteSpace(ChatInput.text))
        {
            // GetKey stays true while Enter is held, but the input is cleared after sending, so
            // the blank check stops repeats.
            if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
            {
                Chat();
            }
        }
    }

    public void Chat()
    {
        MyPlayer.CmdChat(SanitizeChat(ChatInput.text));
        ChatInput.text = "";
        ChatInput.Select();
        ChatInput.ActivateInputField();
    }    

    IEnumerator ScrollToBottom()
    {
        // Waiting until the end of the frame lets the content grow first; a position of 0 is the
        // bottom.
        yield return new WaitForEndOfFrame();
        ScrollRect.verticalNormalizedPosition = 0f;
    }

    public void ReceiveChat(string nick, string message)
    {
        StartCoroutine(ScrollToBottom());
        ChatText.SetUp(nick, message.Trim('\0'));
        audioSource.PlayOneShot(ChatSound);
    }    

    public void ReceiveChat(string message)
    {
        // Only back-to-back duplicates are dropped, so "A", "B", "A" all show.
        if (last != message)
        {
            last = message;
            StartCoroutine(ScrollToBottom());
            ChatText.SystemCall(message.Trim('\0'));
            audioSource.PlayOneShot(ChatSound);
        }
    }

    static string SanitizeChat(string chat)
    {
        return Regex.Replace(chat.Trim(), @"\s+", " ");
    }

    private void EmptyChat()
    {
        ChatText.Empty();
    }
}
