/*
 * Defines a BaseAction with three switches for the teacher: walking, eye contact and student
 * interaction. All three are copied on clone.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    /// <summary>
    /// It derives from BaseAction rather than TeacherAction, so it has no cooldowns and
    /// TeacherAction.Types does not list it.
    /// </summary>
    public class TeacherEnable : BaseAction
    {
        public bool WalkEnabled { get; set; }
        public bool DisableEyeContact { get; set; }
        public bool StudentInteractionEnabled { get; set; }

        public TeacherEnable()
        {
            AvailablePlacements = new Placement[] { Placement.Classroom, Placement.Corridor };
        }

        public TeacherEnable(TeacherEnable other)
            : base(other)
        {
            WalkEnabled = other.WalkEnabled;
            DisableEyeContact = other.DisableEyeContact;
            StudentInteractionEnabled = other.StudentInteractionEnabled;
        }

        public override BaseAction Clone()
        {
            return new TeacherEnable(this);
        }
    }
}
