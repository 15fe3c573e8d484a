/// <summary>
/// Cursor shapes set through KarmaCursor. Default is the system cursor.
/// </summary>
public enum KarmaCursorMode
{
    Default,
    Normal,
    Crosshair,
    CrosshairHighlight,
    Disabled,
    Hidden,
}
