/// <summary>
/// Horizontal placement of content: left, centre, right or stretched.
/// </summary>
public enum HorizontalContentAlignment
{
    Left,
    Center,
    Right,
    Stretch,
}
