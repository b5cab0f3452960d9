/*
 * Shows the lobby count for the language of its parent LanguageButton. The counter hides on
 * refresh, gets its text from Prime, and appears on Reveal.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LobbyCountDisplayer : MonoBehaviour
{
    public TextMeshProUGUI Counter;
    public Localisation.Language MyLang;

    private void Awake()
    {
        // The parent button's language overwrites any value set in the inspector.
        MyLang = GetComponentInParent<LanguageButton>().Language;
        Counter.enabled = false;
    }

    public void InRefresh()
    {
        Counter.enabled = false;
    }

    public void Prime(int n)
    {
        Counter.text = string.Format("{0}", n);
        // The cap of the query is shown as "30+".
        if (n == SteamLobbyHandler.MAX_RESULTS)
        {
            Counter.text += "+";
        }
    }

    public void Reveal()
    {
        Counter.enabled = true;
    }
}
