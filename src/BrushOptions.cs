using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;

/// <summary>
/// The lobby's settled drawing options. The statics are what the game uses; the host settles them
/// from the players' votes and sends them to the clients with CreateBrushOptionStruct.
/// </summary>
public class BrushOptions : MonoBehaviour
{
    public enum GameColorMode : byte { Single, Tone, Multi, RGB }
    public enum SpecialMode : byte { Normal, Invisible }
    public enum TimeMode : byte { Normal, Fast, Slow }

    public static bool AllowMultipleBrushes;
    public static GameColorMode AllowedColorMode = GameColorMode.Single;
    public static SpecialMode SpecialStrokeMode = SpecialMode.Normal;
    public static TimeMode GameTimeMode = TimeMode.Normal;
    public static bool FastModeEnabled;

    public VoteGameModeBox VoteBox;

    public static BrushOptionStruct CreateBrushOptionStruct()
    {
        return new BrushOptionStruct
        {
            ColorMode = AllowedColorMode,
            StrokeMode = SpecialStrokeMode,
            MultipleBrushes = AllowMultipleBrushes,
            Time = GameTimeMode
        };
    }

    public static void ReadBrushOptions(BrushOptionStruct options)
    {
        AllowedColorMode = options.ColorMode;
        SpecialStrokeMode = options.StrokeMode;
        AllowMultipleBrushes = options.MultipleBrushes;
        GameTimeMode = options.Time;
    }

    /// <summary>
    /// Each setting takes the value most players voted for; a tie goes to the value voted first.
    /// With voting off, and in a private match, only the host's own choice counts. The estimated
    /// time follows, since the draw time and the mode change it.
    /// </summary>
    public void RecalculateSettings()
    {
        var votes = VoteBox.SettingVotes.Values.ToList();
        ulong host = SteamUser.GetSteamID().m_SteamID;
        if ((!VoteBox.AllowVoteToggle.isOn || SteamLobbyHandler.Instance.PrivateMatch) && VoteBox.SettingVotes.ContainsKey(host))
        {
            votes = new List<(TimeMode, GameColorMode, bool, SpecialMode)> { VoteBox.SettingVotes[host] };
        }

        if (votes.Count > 0)
        {
            GameTimeMode = Majority(votes.Select(x => x.Item1));
            AllowedColorMode = Majority(votes.Select(x => x.Item2));
            AllowMultipleBrushes = Majority(votes.Select(x => x.Item3));
            SpecialStrokeMode = Majority(votes.Select(x => x.Item4));
        }

        EstimatedTimeSync.Instance.Recalculate();
    }

    static T Majority<T>(IEnumerable<T> values)
    {
        return values.GroupBy(x => x).OrderByDescending(g => g.Count()).First().Key;
    }

    /// <summary>
    /// Drops the vote of a player who left and settles the settings again.
    /// </summary>
    public void RemovePlayer(CSteamID id)
    {
        if (VoteBox.SettingVotes.Remove(id.m_SteamID))
        {
            RecalculateSettings();
        }
    }
}
