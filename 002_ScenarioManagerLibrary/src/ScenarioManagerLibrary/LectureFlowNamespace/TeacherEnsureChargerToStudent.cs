/*
 * Defines a teacher action about getting a charger to a student, with no data of its own. Its
 * default constructor sets the Name and a localized Text.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using System;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    //This Action is used in the scenarios or the student don't have a battery.
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherEnsureChargerToStudent : TeacherAction
    {
        public TeacherEnsureChargerToStudent()
        {
            Name = "TeacherEnsureChargerToStudent";
            Text = Localizer.Instance.GetString(StringId.TeacherEnsureChargerToStudent);
        }

        /// <summary>
        /// Copies add no fields of their own, so Name and Text reach the clone only if the base
        /// copy constructors carry them.
        /// </summary>
        public TeacherEnsureChargerToStudent(TeacherEnsureChargerToStudent other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherEnsureChargerToStudent(this);
        }
    }
}
