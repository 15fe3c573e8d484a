/*
 * Defines a teacher action for assigning a written reflection, with no data of its own. Its
 * default constructor names it and pulls its display text from the localizer.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    // Teacher Assign Student to write a reflection
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherAssignToWriteReflection : TeacherAction
    {
        public TeacherAssignToWriteReflection()
        {
            Name = "TeacherAssignToWriteReflection";
            Text = Localizer.Instance.GetString(StringId.TeacherAssignToWriteReflection);

        }

        public TeacherAssignToWriteReflection(TeacherAssignToWriteReflection other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            // Cloning goes through the copy constructor, which hands everything to the base chain
            // because this class adds no fields.
            return new TeacherAssignToWriteReflection(this);
        }
    }
}
