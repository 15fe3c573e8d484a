using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    // Participate means that teacher entrust important messages to the trusted student(s) to inform or pass the messages to each student. (or get back to the teacher when they are done) 
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherCallParticipate : TeacherAction
    {
        /// <summary>
        /// The Name string carries the " action." suffix and Text is localized at construction, so
        /// a later language switch does not update this instance.
        /// </summary>
        public TeacherCallParticipate()
        {
            Name = "TeacherCallParticipate action.";
            Text = Localizer.Instance.GetString(StringId.TeacherCallParticipate);

        }

        /// <summary>
        /// Has no state of its own; the base copy constructor copies everything.
        /// </summary>
        public TeacherCallParticipate(TeacherCallParticipate other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherCallParticipate(this);
        }
    }
}
