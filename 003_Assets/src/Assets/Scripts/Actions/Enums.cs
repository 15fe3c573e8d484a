/*
 * Action enums: TeacherExecutableActionResult puts three dealing results and two lecture results
 * after None, and TechType picks smart board, tablet, both or none, with None last rather than 0.
 */
namespace Assets.Scripts.Actions
{
    public enum TeacherExecutableActionResult
    {
        None,

        DealedCorrectly,
        DealedWrong,
        DealingIgnored,

        LectureCompleted,
        LectureFailed
    }

    public enum ActionState
    {
        Inactive,
        Active,
        Success,
        Failed
    }

    public enum LectureTechState
    {
        None,
        NotRequired,
        CompletedTablet,
        CompletedBoard,
        Failed,
        Skipped
    }

    public enum TechType
    {
        SmartBoard,
        Tablet,
        Both,
        None
    }
}
