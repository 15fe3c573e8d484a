/*
 * Defines a teacher action for contacting parents, with no data of its own; it sets a fixed Name
 * and a localized Text on construction.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherContactWithTheParents : TeacherAction
    {
        public TeacherContactWithTheParents()
        {
            Name = "TeacherContactWithTheParents";
            Text = Localizer.Instance.GetString(StringId.TeacherContactWithTheParents);
        }

        public TeacherContactWithTheParents(TeacherContactWithTheParents other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            // Clone is virtual on BaseAction, so code holding only a BaseAction still gets a new
            // TeacherContactWithTheParents built from this one.
            return new TeacherContactWithTheParents(this);
        }
    }
}
