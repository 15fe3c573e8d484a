/*
 * Defines a teacher action for handing out paper, with no data of its own. It is marked with an
 * ActionView attribute that lists ShortId, ActorId, TargetId and Text.
 */
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [ActionView("ShortId,ActorId,TargetId,Text")]
    public class TeacherGivePaper : TeacherAction
    {
        public TeacherGivePaper()
        {
            // Name is a fixed string and Text a localized one, and both are set only here.
            Name = "TeacheGivePaper";
            Text = Localizer.Instance.GetString(StringId.TeacherGivePaper);

        }

        public TeacherGivePaper(TeacherGivePaper other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherGivePaper(this);
        }
    }
}
