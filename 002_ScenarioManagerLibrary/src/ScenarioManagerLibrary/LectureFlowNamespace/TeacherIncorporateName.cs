/*
 * Defines a teacher action for incorporating a name, with no data of its own; its default
 * constructor sets a fixed Name and a localized Text.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherIncorporateName : TeacherAction
    {
        public TeacherIncorporateName()
        {
            Name = "TeacherIncorporateName action.";
            Text = Localizer.Instance.GetString(StringId.TeacherIncorporateName);

        }

        /// <summary>
        /// The copy constructor only forwards to TeacherAction, which copies the cooldown range.
        /// </summary>
        public TeacherIncorporateName(TeacherIncorporateName other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherIncorporateName(this);
        }
    }
}
