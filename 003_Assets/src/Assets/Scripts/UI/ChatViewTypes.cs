namespace Assets.Scripts.UI
{
    /// <summary>
    /// Tabs of the chat window; None is for messages no tab shows.
    /// </summary>
    public enum ChatViewTypes
    {
        None,
        Social,
        Ingame,
    }
}
