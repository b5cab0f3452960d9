using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Set up when the game starts: the avatar sprites and the saved language.
/// </summary>
public class Bootstrap : MonoBehaviour
{
    /// <summary>
    /// One sprite per PlayerType, in the order of the enum.
    /// </summary>
    public Sprite[] AvatarSprites;

    public static Dictionary<GlobalVars.PlayerType, Sprite> AvatarDictionary = new Dictionary<GlobalVars.PlayerType, Sprite>();

    /// <summary>
    /// Applies the language saved under "Language" (English, 0, when none was saved).
    /// </summary>
    private void Awake()
    {
        AvatarDictionary = GlobalVars.Avatars.ToDictionary(x => x, x => AvatarSprites[(int)x]);
        Localisation.SetLanguage((Localisation.Language)PlayerPrefs.GetInt("Language"));
    }
}
