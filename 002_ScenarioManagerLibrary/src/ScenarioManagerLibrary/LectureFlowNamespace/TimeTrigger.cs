namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    /// <summary>
    /// Fires once the lesson clock passes Time.
    /// </summary>
    public class TimeTrigger : KarmaTrigger
    {
    }
}
