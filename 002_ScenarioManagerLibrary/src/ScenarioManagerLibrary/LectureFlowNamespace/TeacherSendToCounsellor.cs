/*
 * A teacher action with no fields of its own; its constructor sets only Name, with no localized
 * Text, and Clone copies through the TeacherAction copy constructor.
 */
using System.ComponentModel;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherSendToCounsellor : TeacherAction
    {
        public TeacherSendToCounsellor()
        {
            Name = "TeacherSendToCounsellor";
        }
        public TeacherSendToCounsellor(TeacherSendToCounsellor other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherSendToCounsellor(this);
        }
    }
}
