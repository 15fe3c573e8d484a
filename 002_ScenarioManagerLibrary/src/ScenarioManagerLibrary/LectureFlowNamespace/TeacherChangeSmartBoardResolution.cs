/*
 * Defines a teacher action that carries a target ScreenResolution, which is copied on clone and
 * compared in IsEqual.
 */
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary.LocalizationNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherChangeSmartBoardResolution : TeacherAction
    {
        [Editor]
        public ScreenResolution Resolution { get; set; }

        public TeacherChangeSmartBoardResolution()
        {
            Name = "Teacher change smartboard resolution.";
            // Name is a fixed string, while Text comes from the localizer.
            Text = Localizer.Instance.GetString(StringId.TeacherChangeSmartBoardResolution);
        }

        public TeacherChangeSmartBoardResolution(TeacherChangeSmartBoardResolution other)
            : base(other)
        {
            Resolution = other.Resolution;
        }

        public override BaseAction Clone()
        {
            return new TeacherChangeSmartBoardResolution(this);
        }

        public override bool IsEqual(BaseAction arg)
        {
            // Because && stops at the first false, the cast and the Resolution comparison run only
            // when base.IsEqual returns true. Resolution is then compared with ==.
            return base.IsEqual(arg) && (arg as TeacherChangeSmartBoardResolution).Resolution == Resolution;
        }
    }
}
