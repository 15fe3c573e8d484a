/*
 * An executable whose constructor supplies a new TeacherWaitForDrawing as its Action. It also
 * carries a settable Tooltip for the ITechExecutable interface and displays its localized verb as
 * text.
 */
using Assets.Scripts.Actions.Interfaces;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherWaitForDrawingExecutable : TeacherExecutableAction, ITechExecutable
    {
        public TeacherWaitForDrawingExecutable()
        {
            Action = new TeacherWaitForDrawing();
        }
        public string Tooltip { get; set; }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.TEACHER_WAIT_FOR_DRAWING_VERB);
        }
    }
}
