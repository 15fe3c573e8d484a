namespace Assets.Scripts.Actions
{
    /// <summary>
    /// A student saying the action's SpeakText; it runs for the action's duration.
    /// </summary>
    public class NPCSpeakExecutable : StudentExecutableAction
    {
    }
}
