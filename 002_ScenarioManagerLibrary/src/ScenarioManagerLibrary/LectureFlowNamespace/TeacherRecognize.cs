/*
 * Defines a teacher recognition action with no data of its own; it sets a fixed Name and a
 * localized Text on construction.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherRecognize : TeacherAction
    {
        public TeacherRecognize()
        {
            Name = "TeacherRecognize action.";
            Text = Localizer.Instance.GetString(StringId.TeacherRecognize);
        }

        public TeacherRecognize(TeacherRecognize other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            // Clone creates a separate TeacherRecognize through the copy constructor, which adds
            // no copying of its own.
            return new TeacherRecognize(this);
        }
    }
}
