/*
 * Tech executable that is notified of a board event with the lecture action.
 */
namespace Assets.Scripts.Actions.Interfaces
{
    public interface IBoardTechExecutable : ITechExecutable
    {
        void BoardEvent(TeacherLectureExecutable boardableAction);
    }
}
