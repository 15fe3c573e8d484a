namespace Assets.Scripts
{
    /// <summary>
    /// Marks an executable action that updates the interface when it completes; the interface
    /// managers take it in ActionCompleted.
    /// </summary>
    public interface IInterfaceUpdater
    {
    }
}
