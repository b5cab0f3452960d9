/*
 * Singleton image that shows the sprite mapped to a language. Instance holds the most recently
 * awakened one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageImage : MonoBehaviour
{
    public static LanguageImage Instance;
    public UDictionary<Localisation.Language, Sprite> LanguageImages;

    public void Set(Localisation.Language lang)
    {
        GetComponent<Image>().sprite = LanguageImages[lang];
    }

    private void Awake()
    {
        Instance = this;
    }
}
