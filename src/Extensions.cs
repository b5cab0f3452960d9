using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Small helpers used across the game.
/// </summary>
public static class Extensions
{
    /// <summary>
    /// The first maxLength characters, or the whole string when it is shorter.
    /// </summary>
    public static string Truncate(this string value, int maxLength)
    {
        return value.Length <= maxLength ? value : value.Substring(0, maxLength);
    }

    public static T RandomElement<T>(this T[] array)
    {
        return array[Random.Range(0, array.Length)];
    }

    /// <summary>
    /// A random element, or fallback when there is none.
    /// </summary>
    public static T RandomEnumerableStruct<T>(this IEnumerable<T> values, T fallback) where T : struct
    {
        T[] array = values.ToArray();
        return array.Length == 0 ? fallback : array.RandomElement();
    }

    /// <summary>
    /// Puts now in the place of old (that very object: Unity's Equals holds any two destroyed
    /// objects equal); a list without old stays as it is.
    /// </summary>
    public static void Replace<T>(this List<T> list, T old, T now)
    {
        int index = list.FindIndex(x => ReferenceEquals(x, old));
        if (index >= 0)
        {
            list[index] = now;
        }
    }

    /// <summary>
    /// Shuffles the list in place (Fisher-Yates).
    /// </summary>
    public static void Shuffle<T>(this List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }

    /// <summary>
    /// Packs the colour as 0xRRGGBBAA, 8 bits a channel; ColorExt.FromHex unpacks it.
    /// </summary>
    public static int ToHex(this Color color)
    {
        return Mathf.RoundToInt(color.r * 255) << 24 | Mathf.RoundToInt(color.g * 255) << 16 |
            Mathf.RoundToInt(color.b * 255) << 8 | Mathf.RoundToInt(color.a * 255);
    }
}
