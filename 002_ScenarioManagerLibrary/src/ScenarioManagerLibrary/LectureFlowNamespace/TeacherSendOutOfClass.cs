/*
 * A teacher action with no fields of its own. The default constructor sets Name and fetches the
 * localized Text; the copy constructor leaves all copying to TeacherAction, and Clone calls it so
 * the clone keeps this concrete type.
 */
using System.ComponentModel;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    /// <summary>
    /// Teachers sends student that made a misbehavior out of class.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherSendOutOfClass : TeacherAction
    {
        public TeacherSendOutOfClass()
        {
            Name = "TeacherSendOutOfClass";
            Text = Localizer.Instance.GetString(StringId.TeacherSendOutOfClass);
        }
        public TeacherSendOutOfClass(TeacherSendOutOfClass other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherSendOutOfClass(this);
        }
    }
}
