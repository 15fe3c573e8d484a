/*
 * Defines a teacher action for calling students to the board, with no data of its own; it is named
 * and given localized text in its default constructor. Unlike most sibling actions it has no
 * ExpandableObjectConverter attribute, so a property grid does not offer to expand it.
 */
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    // Call To Board means that Teacher ask students to the smart board
    public class TeacherCallToBoard : TeacherAction
    {
        public TeacherCallToBoard()
        {
            Name = "TeacherCallToBoard";
            Text = Localizer.Instance.GetString(StringId.TeacherCallToBoard);

        }

        public TeacherCallToBoard(TeacherCallToBoard other)
            : base(other)
        {
            
        }

        public override BaseAction Clone()
        {
            return new TeacherCallToBoard(this);
        }

    }
}
