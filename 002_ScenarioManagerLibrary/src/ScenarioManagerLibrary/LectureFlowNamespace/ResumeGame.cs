/*
 * Defines a resume-game action that derives straight from BaseAction, so it has no cooldowns and
 * TeacherAction.Types does not list it.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ResumeGame : BaseAction
    {
        public ResumeGame()
        {
            Name = "Resume Game.";
            Text = Localizer.Instance.GetString(StringId.ResumeGame);
            // Only classroom and corridor placements are offered, and the copy constructor does
            // not set this list again.
            AvailablePlacements = new Placement[] { Placement.Classroom, Placement.Corridor };
        }

        public ResumeGame(ResumeGame other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new ResumeGame(this);
        }

    }
}
