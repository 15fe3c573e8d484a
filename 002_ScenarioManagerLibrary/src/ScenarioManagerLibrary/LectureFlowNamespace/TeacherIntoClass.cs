/*
 * Defines a teacher action for entering the class, offered in classroom and corridor placements.
 * It has localized Text and an ActionView attribute that names ActorId.
 */
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [ActionView("ActorId")]
    public class TeacherIntoClass : TeacherAction
    {
        public TeacherIntoClass()
        {
            Name = "TeacherIntoClass action.";
            AvailablePlacements = new Placement[] { Placement.Classroom, Placement.Corridor };
            Text = Localizer.Instance.GetString(StringId.TeacherIntoClass);
        }

        public TeacherIntoClass(TeacherIntoClass other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherIntoClass(this);
        }

        public override bool IsEqual(BaseAction arg)
        {
            // Equality here is by runtime type alone, without calling base.IsEqual: any two
            // TeacherIntoClass instances match, whatever their actors, cooldowns or text.
            return (arg.GetType() == this.GetType());
        }
    }
}
