/// <summary>
/// The lobby's settled drawing options as sent to the clients when a game starts.
/// </summary>
public struct BrushOptionStruct
{
    public BrushOptions.GameColorMode ColorMode;
    public BrushOptions.SpecialMode StrokeMode;
    public bool MultipleBrushes;
    public BrushOptions.TimeMode Time;
}
