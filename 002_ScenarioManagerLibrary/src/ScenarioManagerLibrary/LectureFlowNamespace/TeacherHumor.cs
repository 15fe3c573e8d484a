/*
 * Defines a teacher humor action with no data of its own; it sets a fixed Name and a localized
 * Text when constructed.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherHumor : TeacherAction
    {
        public TeacherHumor()
        {
            Name = "TeacherHumor action.";
            Text = Localizer.Instance.GetString(StringId.TeacherHumor);

        }

        public TeacherHumor(TeacherHumor other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            // Clone builds a new TeacherHumor from this one through the copy constructor.
            return new TeacherHumor(this);
        }
    }
}
