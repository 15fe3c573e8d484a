/*
 * Defines a teacher focus action with no data of its own; its default constructor sets a fixed
 * Name and a localized Text.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherFocus : TeacherAction
    {
        public TeacherFocus()
        {
            Name = "TeacherFocus";
            Text = Localizer.Instance.GetString(StringId.TeacherFocus);
        }

        public TeacherFocus(TeacherFocus other)
            : base(other)
        {
        }

        /// <summary>
        /// Clone returns a fresh TeacherFocus built through the copy constructor, rather than
        /// sharing this instance.
        /// </summary>
        public override BaseAction Clone()
        {
            return new TeacherFocus(this);
        }
    }
}
