using System.Collections.Generic;
using System.Text;
using Steamworks;

/// <summary>
/// Runs player text through Steam's own text filter where the game runs on Steam China; elsewhere
/// text passes unchanged.
/// </summary>
public static class SteamChinaFilter
{
    private static bool filterReady;

    /// <summary>
    /// Chat lines and guesses, filtered as the sender's chat.
    /// </summary>
    public static string FilterChat(CSteamID sender, string text)
    {
        return GlobalVars.IsSteamChina ? Filter(ETextFilteringContext.k_ETextFilteringContextChat, sender, text) : text;
    }

    /// <summary>
    /// Custom words that the filter would change are dropped from the set.
    /// </summary>
    public static void FilterWords(HashSet<string> words)
    {
        if (GlobalVars.IsSteamChina)
        {
            words.RemoveWhere(w => Filter(ETextFilteringContext.k_ETextFilteringContextGameContent, SteamUser.GetSteamID(), w) != w);
        }
    }

    private static string Filter(ETextFilteringContext context, CSteamID source, string text)
    {
        if (!filterReady)
        {
            filterReady = SteamUtils.InitFilterText();
        }
        // Steam's output buffer is sized in bytes, with room for the closing zero.
        SteamUtils.FilterText(context, source, text, out string filtered, (uint)Encoding.UTF8.GetByteCount(text) + 1);
        return filtered;
    }
}
