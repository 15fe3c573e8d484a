/*
 * A teacher action with no fields of its own; the constructor sets only Name and no localized
 * Text, and Clone builds a copy through the copy constructor, keeping the type.
 */
using System.ComponentModel;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    /// <summary>
    /// Teachers sends student to duty office.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherSendToOffice : TeacherAction
    {
        public TeacherSendToOffice()
        {
            Name = "TeacherSendToOffice";
        }
        public TeacherSendToOffice(TeacherSendToOffice other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherSendToOffice(this);
        }
    }
}
