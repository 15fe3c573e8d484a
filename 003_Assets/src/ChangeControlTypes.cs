namespace KarmaLib.Debugging
{
    /// <summary>
    /// What a CursorStateChanger does while hovered: nothing, show the disabled cursor while its
    /// button is not interactable, or show its target cursor.
    /// </summary>
    public enum ChangeControlTypes
    {
        None,
        Interactable,
        TargetType,
    }
}
