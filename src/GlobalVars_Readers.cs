/*
 * Gives Mirror custom serializers for the game's enums and structs, as NetworkWriter and
 * NetworkReader extension methods. Each enum travels as a single byte, cast on write and cast back
 * on read, with no range check. Struct writers call the enum writers and Mirror's built-in writers
 * field by field. Each reader must consume fields in exactly the same order, because the stream
 * carries no field names or tags.
 */
using System;
using UnityEngine;
using Mirror;

/// <summary>
/// Player colors are sent as one byte. A byte read back is cast unchecked, so an unknown value
/// yields an undefined enum value rather than an error.
/// </summary>
public static class PlayerColorReader
{
    public static void WritePlayerColor(this NetworkWriter writer, GlobalVars.PlayerColor color)
    {
        // The cast keeps only the low eight bits, so only enum values from 0 to 255 survive the
        // round trip.
        writer.WriteByte((byte)color);
    }

    public static GlobalVars.PlayerColor ReadPlayerColor(this NetworkReader reader)
    {
        byte typeAsByte = reader.ReadByte();
        return (GlobalVars.PlayerColor)typeAsByte;
    }
}

/// <summary>
/// Draw colors use the same one-byte encoding as player colors.
/// </summary>
public static class DrawColorReader
{
    public static void WriteDrawColor(this NetworkWriter writer, GlobalVars.DrawColor color)
    {
        writer.WriteByte((byte)color);
    }

    public static GlobalVars.DrawColor ReadDrawColor(this NetworkReader reader)
    {
        byte typeAsByte = reader.ReadByte();
        return (GlobalVars.DrawColor)typeAsByte;
    }
}

/// <summary>
/// Languages are sent as one byte the same way, so values past 255 would not round-trip.
/// </summary>
public static class LanguageReader
{
    public static void WriteLanguage(this NetworkWriter writer, Localisation.Language language)
    {
        writer.WriteByte((byte)language);
    }

    public static Localisation.Language ReadLanguage(this NetworkReader reader)
    {
        byte typeAsByte = reader.ReadByte();
        return (Localisation.Language)typeAsByte;
    }
}

/// <summary>
/// Player types are sent as one byte and are used for both the drawer and the guesser in a chain
/// part.
/// </summary>
public static class PlayerTypeReader
{
    public static void WritePlayerType(this NetworkWriter writer, GlobalVars.PlayerType type)
    {
        writer.WriteByte((byte)type);
    }

    public static GlobalVars.PlayerType ReadPlayerType(this NetworkReader reader)
    {
        byte typeAsByte = reader.ReadByte();
        return (GlobalVars.PlayerType)typeAsByte;
    }
}

/// <summary>
/// Color tones are sent as one byte, and LineInformation embeds one per line.
/// </summary>
public static class ColorToneReader
{
    public static void WriteColorTone(this NetworkWriter writer, GlobalVars.ColorTone tone)
    {
        writer.WriteByte((byte)tone);
    }

    public static GlobalVars.ColorTone ReadColorTone(this NetworkReader reader)
    {
        byte typeAsByte = reader.ReadByte();
        return (GlobalVars.ColorTone)typeAsByte;
    }
}

/// <summary>
/// Named StrokeMode on the wire but carries BrushOptions.SpecialMode.
/// </summary>
public static class StrokeModeReader
{
    public static void WriteStrokeMode(this NetworkWriter writer, BrushOptions.SpecialMode mode)
    {
        writer.WriteByte((byte)mode);
    }

    public static BrushOptions.SpecialMode ReadStrokeMode(this NetworkReader reader)
    {
        byte typeAsByte = reader.ReadByte();
        return (BrushOptions.SpecialMode)typeAsByte;
    }
}

/// <summary>
/// Color modes are sent as one byte and come first in BrushOptionStruct.
/// </summary>
public static class ColorModeReader
{
    public static void WriteColorMode(this NetworkWriter writer, BrushOptions.GameColorMode mode)
    {
        writer.WriteByte((byte)mode);
    }

    public static BrushOptions.GameColorMode ReadColorMode(this NetworkReader reader)
    {
        byte typeAsByte = reader.ReadByte();
        return (BrushOptions.GameColorMode)typeAsByte;
    }
}

/// <summary>
/// The BrushMode methods carry GlobalVars.DrawBrush and open each line's settings after its points.
/// </summary>
public static class BrushModeReader
{
    public static void WriteBrushMode(this NetworkWriter writer, GlobalVars.DrawBrush brush)
    {
        writer.WriteByte((byte)brush);
    }

    public static GlobalVars.DrawBrush ReadBrushMode(this NetworkReader reader)
    {
        byte typeAsByte = reader.ReadByte();
        return (GlobalVars.DrawBrush)typeAsByte;
    }
}

/// <summary>
/// Time modes are sent as one byte and come last in BrushOptionStruct.
/// </summary>
public static class TimeModeReader
{
    public static void WriteTimeMode(this NetworkWriter writer, BrushOptions.TimeMode time)
    {
        writer.WriteByte((byte)time);
    }

    public static BrushOptions.TimeMode ReadTimeMode(this NetworkReader reader)
    {
        byte typeAsByte = reader.ReadByte();
        return (BrushOptions.TimeMode)typeAsByte;
    }
}

/// <summary>
/// A line is laid out as point array, brush, tone, draw color, then RGB color as an int.
/// ReadLineInformation must keep this order.
/// </summary>
public static class LineInformationReader
{
    public static void WriteLineInformation(this NetworkWriter writer, DrawModule.LineInformation lineInformation)
    {
        // Mirror prefixes the array with its length so the reader knows how many Vector2 values to
        // read.
        writer.WriteArray(lineInformation.Points);
        writer.WriteBrushMode(lineInformation.Brush);
        writer.WriteColorTone(lineInformation.Tone);
        writer.WriteDrawColor(lineInformation.Color);
        writer.WriteInt(lineInformation.RGBColor);
    }

    public static DrawModule.LineInformation ReadLineInformation(this NetworkReader reader)
    {
        // An object initializer runs its assignments in textual order, which fixes the read order
        // to match the writer.
        return new DrawModule.LineInformation
        {
            Points = reader.ReadArray<Vector2>(),
            Brush = reader.ReadBrushMode(),
            Tone = reader.ReadColorTone(),
            Color = reader.ReadDrawColor(),
            RGBColor = reader.ReadInt()
        };
    }
}

/// <summary>
/// A chain part holds the drawer's type, color, nick and ID, then the guesser's type, color, nick
/// and no-guess flag, then the drawing and the word.
/// </summary>
public static class GameChainPartReader
{
    public static void WriteGameChainPart(this NetworkWriter writer, GameWord.GameChainPart gcp)
    {
        writer.WritePlayerType(gcp.DrawType);
        writer.WritePlayerColor(gcp.DrawColor);
        writer.WriteString(gcp.DrawNick);
        // Only the drawer side has an ID on the wire; the guesser side carries none.
        writer.WriteULong(gcp.DrawID);

        writer.WritePlayerType(gcp.GuessType);
        writer.WritePlayerColor(gcp.GuessColor);
        writer.WriteString(gcp.GuessNick);
        writer.WriteBool(gcp.NoGuessSubmitted);
        // Each line in the drawing goes through WriteLineInformation, so the message size grows
        // with the number of points.
        writer.WriteArray(gcp.Drawing);
        writer.WriteString(gcp.Word);
    }

    public static GameWord.GameChainPart ReadGameChainPart(this NetworkReader reader)
    {
        // Reads must stay in step with WriteGameChainPart field for field. Swapping any two would
        // misread every later field.
        return new GameWord.GameChainPart
        {
            DrawType = reader.ReadPlayerType(),
            DrawColor = reader.ReadPlayerColor(),
            DrawNick = reader.ReadString(),
            DrawID = reader.ReadULong(),

            GuessType = reader.ReadPlayerType(),
            GuessColor = reader.ReadPlayerColor(),
            GuessNick = reader.ReadString(),
            NoGuessSubmitted = reader.ReadBool(),
            Drawing = reader.ReadArray<DrawModule.LineInformation>(),
            Word = reader.ReadString()
        };
    }
}

public static class EndingPlayerInfoReader
{
    public static void WriteEndingPlayerInfo(this NetworkWriter writer, EndingScreen.EndingPlayerInfo info)
    {
        writer.WritePlayerType(info.Type);
        writer.WritePlayerColor(info.Color);
        writer.WriteString(info.Nick);
        // Trophies go as a 16-bit short, so counts outside -32768..32767 do not fit.
        writer.WriteShort(info.Trophies);
    }


    public static EndingScreen.EndingPlayerInfo ReadEndingPlayerInfo(this NetworkReader reader)
    {
        return new EndingScreen.EndingPlayerInfo
        {
            Type = reader.ReadPlayerType(),
            Color = reader.ReadPlayerColor(),
            Nick = reader.ReadString(),
            Trophies = reader.ReadShort()
        };
    }
}

public static class BrushOptionsReader
{
    /// <summary>
    /// The order is color mode, stroke mode, multiple-brushes flag, then time mode, and
    /// ReadBrushOptions reads them in that same order.
    /// </summary>
    public static void WriteBrushOptions(this NetworkWriter writer, BrushOptionStruct info)
    {
        writer.WriteColorMode(info.ColorMode);
        writer.WriteStrokeMode(info.StrokeMode);
        writer.WriteBool(info.MultipleBrushes);
        writer.WriteTimeMode(info.Time);
    }


    public static BrushOptionStruct ReadBrushOptions(this NetworkReader reader)
    {
        return new BrushOptionStruct
        {
            ColorMode = reader.ReadColorMode(),
            StrokeMode = reader.ReadStrokeMode(),
            MultipleBrushes = reader.ReadBool(),
            Time = reader.ReadTimeMode()
        };
    }
}
