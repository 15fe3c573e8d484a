/*
 * Defines a teacher ridicule action with no data of its own; its default constructor sets a fixed
 * Name and a localized Text.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherRidicule : TeacherAction
    {
        public TeacherRidicule()
        {
            Name = "TeacherRidicule";
            Text = Localizer.Instance.GetString(StringId.TeacherRidicule);
        }

        public TeacherRidicule(TeacherRidicule other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            // Clone makes a new instance through the copy constructor, which only forwards to
            // TeacherAction.
            return new TeacherRidicule(this);
        }
    }
}
