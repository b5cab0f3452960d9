/*
 * In-game chat attached to each player object. The local player's text is sanitised and sent to
 * the server, which filters it and broadcasts it with the sender's nick. Every client then adds
 * the line to its own local player's chat. Toggle switches between an open view with input and
 * history and a closed view where new lines briefly show and fade, and closing with text pending
 * sends it. Lines are kept oldest first, capped at MaxEntries, and the content height is
 * recomputed after a short realtime delay.
 */
using Mirror;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IngameChat
    : NetworkBehaviour
{
    public TMP_InputField ChatInput;
    public GameObject ChatText;
    public RectTransform Content;
    public GameObject ScrollView;
    public Image Background;
    public GameObject Handle;
    public Image ChatIco;
    public VerticalLayoutGroup LayoutGroup;
    public DGAudioSource audioSource;
    public AudioClip ChatSound;
    public ChainDGPlayer MyPlayer;

    public int MaxEntries = 100;

    private List<ChatLine> SpawnedLines = new List<ChatLine>();
    public bool IsActive { get; private set; }

    void Start()
    {
        AdjustSize();
        // Toggling twice runs both branches once, so chat starts closed with the UI matching that
        // state.
        Toggle();
        Toggle();
    }

    void Update()
    {
        // Only the owning client reads keys. Enter opens or closes chat once the guess is
        // submitted or the chat is already open.
        if (!isLocalPlayer)
        {
            return;
        }

        if (ChainDGPlayer.ChainLocalPlayer.GuessModule.Submitted || IsActive)
        {
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                Toggle();
            }
        }
    }    

    private void OnEnable()
    {
        ChatInput.Select();
        ChatInput.ActivateInputField();
    }

    public void Toggle()
    {
        IsActive = !IsActive;

        ScrollView.SetActive(IsActive);
        Background.enabled = IsActive;
        Handle.SetActive(IsActive);

        foreach (var l in SpawnedLines)
        {
            l.SetVisible(IsActive);
        }

        if (IsActive)
        {
            ChatInput.gameObject.SetActive(true);
            ChatIco.gameObject.SetActive(false);
            ChatInput.Select();
            ChatInput.ActivateInputField();
        }
        else
        {
            // Blank text is dropped; otherwise the text is sent before the input field hides.
            if (!string.IsNullOrWhiteSpace(ChatInput.text))
            {
                Chat();
            }
            ChatInput.gameObject.SetActive(false);
            ChatIco.gameObject.SetActive(true);
            ChainDGPlayer.ChainLocalPlayer.GuessModule.SetInputFocus();
            ChainDGPlayer.ChainLocalPlayer.DrawModule.ButtonExit();
        }
    }

    public void Chat()
    {
        CmdChat(SanitizeChat(ChatInput.text));
        ChatInput.text = "";
        ChatInput.Select();
        ChatInput.ActivateInputField();
    }

    [Command]
    private void CmdChat(string s)
    {
        // This runs on the server for the sender's object, so nick and SteamID come from the
        // server's copy of that player.
        RpcChat(MyPlayer.Nick, SteamChinaFilter.FilterChat(MyPlayer.SteamID, s));
    }

    [ClientRpc]
    private void RpcChat(string nick, string s)
    {
        // Each message goes to the local player's chat rather than this object's, so every client
        // shows it in a single chat.
        ChainDGPlayer.ChainLocalPlayer.IngameChat.ReceiveChat(nick, s);
    }

    public void ReceiveChat(string nick, string message)
    {
        GameObject lineObject = Instantiate(ChatText, Content);
        ChatLine c = lineObject.GetComponent<ChatLine>();
        // Null characters at either end of the message are removed.
        c.SetText(nick, message.Trim('\0'));
        SpawnedLines.Add(c);

        // Once the count passes MaxEntries, the oldest line is destroyed. With 100, the 101st line
        // removes the first.
        if (SpawnedLines.Count > MaxEntries)
        {
            Destroy(SpawnedLines[0].gameObject);
            SpawnedLines.RemoveAt(0);
        }

        if (!IsActive)
        {
            ScrollView.SetActive(true);
            // Closed chat shows just the new line, without a background, and lets it fade.
            Background.enabled = false;

            c.ShowAndFade();
        }

        audioSource.PlayOneShot(ChatSound);

        // The delay gives the new line time to get its size before heights are summed.
        StartCoroutine(WaitThenExecute(0.04f, AdjustSize));
    }

    public void ReceiveSystemChat(string message)
    {
        ReceiveChat(string.Empty, message);
    }

    private void AdjustSize()
    {
        float height = 0;

        foreach (RectTransform r in Content)
        {
            // Each child adds its height plus 2, so three lines of height 20 give 66.
            height += r.sizeDelta.y + 2;
        }

        Content.sizeDelta = new Vector2(Content.sizeDelta.x, height);
        Canvas.ForceUpdateCanvases();
        // Turning the layout group off and on makes it lay out the children again.
        LayoutGroup.enabled = false;
        LayoutGroup.enabled = true;

        StartCoroutine(WaitThenExecute(0.04f, DisableHandle));
    }

    IEnumerator WaitThenExecute(float time, System.Action post)
    {
        yield return new WaitForSecondsRealtime(time);
        post();
    }

    private void DisableHandle()
    {
        Handle.SetActive(false);
    }

    static string SanitizeChat(string chat)
    {
        // Trims the text and turns each run of whitespace into one space, so "a \n\n b" becomes "a
        // b".
        return Regex.Replace(chat.Trim(), @"\s+", " ");
    }
}
