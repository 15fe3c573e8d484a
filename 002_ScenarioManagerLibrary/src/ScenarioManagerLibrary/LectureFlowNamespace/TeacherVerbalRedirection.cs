/*
 * A teacher action with no fields of its own; the constructor sets only Name, with no localized
 * Text, and Clone copies through the TeacherAction copy constructor.
 */
using System.ComponentModel;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherVerbalRedirection : TeacherAction
    {
        public TeacherVerbalRedirection()
        {
            Name = "TeacherVerbalRedirection";
        }
        public TeacherVerbalRedirection(TeacherVerbalRedirection other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherVerbalRedirection(this);
        }
    }
}
