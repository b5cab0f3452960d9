using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Game-wide rules and settings: player colours and avatars, the drawing palette and tones, draw
/// times per time mode, round and chain counts and the sound volumes.
/// </summary>
public static class GlobalVars
{
    #region Enums

    /// <summary>
    /// More colours than the sixteen lobby places, so the colour button always finds a free one.
    /// </summary>
    public enum PlayerColor : byte
    {
        Blue, Red, Green, Yellow, Orange, Purple, Pink, Cyan, Brown,
        Lime, Teal, Magenta, Navy, Olive, Grey, Maroon, Gold, Violet
    }

    /// <summary>
    /// One avatar for each of the sixteen lobby places.
    /// </summary>
    public enum PlayerType : byte
    {
        Avatar1, Avatar2, Avatar3, Avatar4, Avatar5, Avatar6, Avatar7, Avatar8,
        Avatar9, Avatar10, Avatar11, Avatar12, Avatar13, Avatar14, Avatar15, Avatar16
    }

    /// <summary>
    /// Normal is the default line and disc; Thick and Thin are the extra brushes.
    /// </summary>
    public enum DrawBrush : byte { Normal, Thick, Thin }

    /// <summary>
    /// The three nuances of the player's colour, in the order of the tone selector (SetTone(int)).
    /// </summary>
    public enum ColorTone : byte { Normal, Light, Dark }

    /// <summary>
    /// The eight colours of the multi colour mode.
    /// </summary>
    public enum DrawColor : byte { Black, White, Red, Orange, Yellow, Green, Blue, Purple }

    #endregion

    #region Rules

    public const int DRAW_TIME_NORMAL = 60;
    public const int DRAW_TIME_FAST = 30;
    public const int DRAW_TIME_SLOW = 90;

    /// <summary>
    /// Seconds to draw in the lobby's settled time mode.
    /// </summary>
    public static int DRAW_TIME
    {
        get
        {
            switch (BrushOptions.GameTimeMode)
            {
                case BrushOptions.TimeMode.Fast:
                    return DRAW_TIME_FAST;
                case BrushOptions.TimeMode.Slow:
                    return DRAW_TIME_SLOW;
                default:
                    return DRAW_TIME_NORMAL;
            }
        }
    }

    public const int MIN_PLAYERS = 4;

    const int DEFAULT_ROUND_COUNT = 1;

    /// <summary>
    /// Major rounds per game; clients take it from the server's round info.
    /// </summary>
    public static int RoundCount = DEFAULT_ROUND_COUNT;

    /// <summary>
    /// Most turns of a chain; the lobby's chain length setter keeps it (6..16).
    /// </summary>
    public static int ChainLength = 16;

    public static float SoundVolume = 1f;
    public static float MusicVolume = 1f;

    /// <summary>
    /// True when the game runs in the Chinese Steam region; set once the Steam region is known.
    /// </summary>
    public static bool IsSteamChina;

    #endregion

    #region Colours and avatars

    public static readonly IEnumerable<PlayerType> Avatars = (PlayerType[])Enum.GetValues(typeof(PlayerType));

    public static readonly List<PlayerColor> PlayerColors = ((PlayerColor[])Enum.GetValues(typeof(PlayerColor))).ToList();

    static readonly Dictionary<PlayerColor, Color> PlayerColorDict = new Dictionary<PlayerColor, Color>
    {
        { PlayerColor.Blue, Rgb(0x1E88E5) }, { PlayerColor.Red, Rgb(0xE53935) },
        { PlayerColor.Green, Rgb(0x43A047) }, { PlayerColor.Yellow, Rgb(0xFDD835) },
        { PlayerColor.Orange, Rgb(0xFB8C00) }, { PlayerColor.Purple, Rgb(0x8E24AA) },
        { PlayerColor.Pink, Rgb(0xEC407A) }, { PlayerColor.Cyan, Rgb(0x00ACC1) },
        { PlayerColor.Brown, Rgb(0x6D4C41) }, { PlayerColor.Lime, Rgb(0x9CCC65) },
        { PlayerColor.Teal, Rgb(0x00897B) }, { PlayerColor.Magenta, Rgb(0xD500F9) },
        { PlayerColor.Navy, Rgb(0x283593) }, { PlayerColor.Olive, Rgb(0x827717) },
        { PlayerColor.Grey, Rgb(0x757575) }, { PlayerColor.Maroon, Rgb(0x880E4F) },
        { PlayerColor.Gold, Rgb(0xFFB300) }, { PlayerColor.Violet, Rgb(0x7E57C2) }
    };

    public static readonly Dictionary<DrawColor, Color> DrawColorDict = new Dictionary<DrawColor, Color>
    {
        { DrawColor.Black, Rgb(0x000000) }, { DrawColor.White, Rgb(0xFFFFFF) },
        { DrawColor.Red, Rgb(0xE53935) }, { DrawColor.Orange, Rgb(0xFB8C00) },
        { DrawColor.Yellow, Rgb(0xFDD835) }, { DrawColor.Green, Rgb(0x43A047) },
        { DrawColor.Blue, Rgb(0x1E88E5) }, { DrawColor.Purple, Rgb(0x8E24AA) }
    };

    /// <summary>
    /// An opaque colour from 0xRRGGBB.
    /// </summary>
    static Color Rgb(int rgb)
    {
        return ColorExt.FromHex(rgb << 8 | 0xFF);
    }

    /// <summary>
    /// Light mixes the player's colour 40% towards white, Dark keeps 60% of it.
    /// </summary>
    public static Color GetTonedColor(PlayerColor color, ColorTone tone)
    {
        Color c = PlayerColorDict[color];
        switch (tone)
        {
            case ColorTone.Light:
                return new Color(c.r + (1f - c.r) * 0.4f, c.g + (1f - c.g) * 0.4f, c.b + (1f - c.b) * 0.4f);
            case ColorTone.Dark:
                return new Color(c.r * 0.6f, c.g * 0.6f, c.b * 0.6f);
            default:
                return c;
        }
    }

    /// <summary>
    /// The colour a stroke is drawn in under the lobby's colour mode: the player's colour, its
    /// tone, the palette colour or the free RGB colour.
    /// </summary>
    public static Color GetCorrectColor(PlayerColor color, ColorTone tone, DrawColor drawColor, Color rgb)
    {
        switch (BrushOptions.AllowedColorMode)
        {
            case BrushOptions.GameColorMode.Tone:
                return GetTonedColor(color, tone);
            case BrushOptions.GameColorMode.Multi:
                return DrawColorDict[drawColor];
            case BrushOptions.GameColorMode.RGB:
                return rgb;
            default:
                return GetTonedColor(color, ColorTone.Normal);
        }
    }

    #endregion

    /// <summary>
    /// Back to the defaults after a game: the round count a client took from the server.
    /// </summary>
    public static void Reset()
    {
        RoundCount = DEFAULT_ROUND_COUNT;
    }
}
