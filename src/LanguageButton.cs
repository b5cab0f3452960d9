using UnityEngine;

/// <summary>
/// A menu button for one language; its lobby counter reads the language from here.
/// </summary>
public class LanguageButton : MonoBehaviour
{
    public Localisation.Language Language;
}
