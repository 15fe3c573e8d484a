namespace Assets.Scripts.Actions
{
    /// <summary>
    /// The executable of NPCSpeak: a student action that runs for the action's duration.
    /// </summary>
    public class NPCSpeakExecutable : StudentExecutableAction
    {
    }
}
