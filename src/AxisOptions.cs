/// <summary>
/// Three axis choices: both axes, horizontal only, or vertical only.
/// </summary>
public enum AxisOptions
{
    Both,
    Horizontal,
    Vertical
}
