using UnityEngine;

public static class ColorExt
{
    /// <summary>
    /// Unpacks 0xRRGGBBAA as packed by ToHex.
    /// </summary>
    public static Color FromHex(int hex)
    {
        return new Color((hex >> 24 & 0xFF) / 255f, (hex >> 16 & 0xFF) / 255f, (hex >> 8 & 0xFF) / 255f, (hex & 0xFF) / 255f);
    }
}
