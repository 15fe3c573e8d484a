using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    // Ask Repeat by students the regulationss : wearing safety goggles, no eating and drinking in lab.
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherAskRepeatRules : TeacherAction
    {
        /// <summary>
        /// Only the Name is set here; no localized Text is assigned.
        /// </summary>
        public TeacherAskRepeatRules()
        {
            Name = "TeacherAskRepeatRules";
        }

        /// <summary>
        /// Has no state of its own; the base copy constructor copies everything.
        /// </summary>
        public TeacherAskRepeatRules(TeacherAskRepeatRules other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherAskRepeatRules(this);
        }
    }
}
