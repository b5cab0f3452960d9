/*
 * Holds the drawing settings of one element: brush, draw color (Black by default), tone and an RGB
 * color.
 */
using UnityEngine;

public class DrawElementProps : MonoBehaviour
{
    public GlobalVars.DrawBrush Brush;
    public GlobalVars.DrawColor Color = GlobalVars.DrawColor.Black;
    public GlobalVars.ColorTone Tone;
    public Color RGBColor;
}
