/*
 * Groups eight classroom-wide average parameters. Each is a Param tagged with its localized name
 * and whether a higher value is good (Positive) or bad (Negative).
 */
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    public class ClassroomParams
    {
        public Param NoiseAvg { get; set; }
        public Param EnergyAvg { get; set; }
        public Param AttentionAvg { get; set; }
        public Param DisruptiveTalkingAvg { get; set; }
        public Param InvolvementAvg { get; set; }
        public Param TemperAvg { get; set; }
        public Param RespectTeacherAvg { get; set; }
        public Param UnderstandLessonAvg { get; set; }

        public ClassroomParams()
        {
            // Noise, DisruptiveTalking and Temper are Negative, so their SignedValue is the value
            // negated. For example, a Noise value of 30 gives a SignedValue of -30, while an
            // Energy value of 30 stays 30.
            NoiseAvg = new Param(StringId.Noise, ParamType.Negative);
            EnergyAvg = new Param(StringId.Energy, ParamType.Positive);
            AttentionAvg = new Param(StringId.Attention, ParamType.Positive);
            DisruptiveTalkingAvg = new Param(StringId.DisruptiveTalking, ParamType.Negative);
            InvolvementAvg = new Param(StringId.Involvement, ParamType.Positive);
            TemperAvg = new Param(StringId.Temper, ParamType.Negative);
            RespectTeacherAvg = new Param(StringId.RespectTeacher, ParamType.Positive);
            UnderstandLessonAvg = new Param(StringId.UnderstandLesson, ParamType.Positive);
        }
    }
}
