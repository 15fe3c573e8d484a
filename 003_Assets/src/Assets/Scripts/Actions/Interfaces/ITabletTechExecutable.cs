/*
 * Tablet counterpart of the board contract, given the lecture action.
 */
namespace Assets.Scripts.Actions.Interfaces
{
    public interface ITabletTechExecutable : ITechExecutable
    {
        void TabletEvent(TeacherLectureExecutable tabletableAction);
    }
}
