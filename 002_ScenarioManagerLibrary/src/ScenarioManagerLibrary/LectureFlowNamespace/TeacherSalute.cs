/*
 * Defines a teacher salute action with no data of its own; it sets a fixed Name and a localized
 * Text when constructed.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    // Teacher Greet Students
    public class TeacherSalute : TeacherAction
    {
        public TeacherSalute()
        {
            Name = "TeacherSalute action.";
            Text = Localizer.Instance.GetString(StringId.TeacherSalute);

        }

        public TeacherSalute(TeacherSalute other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            // Clone produces a new TeacherSalute through the copy constructor, which adds nothing
            // of its own.
            return new TeacherSalute(this);
        }
    }
}
