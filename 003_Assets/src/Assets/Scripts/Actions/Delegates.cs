namespace Assets.Scripts.Actions
{
    /// <summary>
    /// Action gets completed
    /// </summary>
    /// <param name="action">Completed action</param>
    public delegate void OnActionCompleted(ActionCompletedArgs action);

    /// <summary>
    /// Action gets resumed
    /// </summary>
    /// <param name="action">Resumed action</param>
    public delegate void OnActionResumed(ActionResumedArgs action);

    /// <summary>
    /// Action gets started
    /// </summary>
    /// <param name="args">Started action</param>
    public delegate void OnActionStarted(ActionStartedArgs args);

    /// <summary>
    /// Action gets suspended
    /// </summary>
    /// <param name="action">Suspended action</param>
    public delegate void OnActionSuspended(ActionSuspendedArgs action);

    /// <summary>
    /// Action gets ticked
    /// </summary>
    /// <param name="action">Ticked action</param>
    public delegate void OnActionTick(ActionTickArgs action);
}
