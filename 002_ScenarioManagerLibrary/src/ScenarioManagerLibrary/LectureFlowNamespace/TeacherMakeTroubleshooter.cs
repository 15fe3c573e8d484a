/*
 * Defines a teacher action for making a troubleshooter, with no data of its own. Its default
 * constructor gives it a fixed Name and a localized Text.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using System;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    // This Action is used in the scenario the student can't launch higher scale testing.
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherMakeTroubleshooter : TeacherAction
    {
        public TeacherMakeTroubleshooter()
        {
            Name = "TeacherMakeTroubleshooter";
            Text = Localizer.Instance.GetString(StringId.TeacherMakeTroubleshooter);

        }

        /// <summary>
        /// The copy constructor adds nothing, so clones get whatever TeacherAction and the classes
        /// above it copy.
        /// </summary>
        public TeacherMakeTroubleshooter(TeacherMakeTroubleshooter other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherMakeTroubleshooter(this);
        }
    }
}
