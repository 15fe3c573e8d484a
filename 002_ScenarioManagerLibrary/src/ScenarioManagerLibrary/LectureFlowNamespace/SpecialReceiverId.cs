namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    /// <summary>
    /// Ids that stand for more than one avatar, or the teacher, where an actor or target id is
    /// expected. The teacher avatar's id is -1; a target id of -2 means every student.
    /// </summary>
    public enum SpecialReceiverId
    {
        teacher = -1,
        all = -2,
        allStudents = -3
    }
}
