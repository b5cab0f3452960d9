using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LobbyCountDisplayer : MonoBehaviour
{
    public TextMeshProUGUI Counter;
    public Localisation.Language MyLang;

    private void Awake()
    {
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
        // 30 is shown as "30+", treating it as the cap of the query.
        if (n == 30)
        {
            Counter.text += "+";
        }
    }

    public void Reveal()
    {
        Counter.enabled = true;
    }
}
