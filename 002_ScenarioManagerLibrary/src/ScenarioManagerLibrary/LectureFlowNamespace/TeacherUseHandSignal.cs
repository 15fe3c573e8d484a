/*
 * A teacher action with no fields of its own. The constructor sets Name and the localized Text,
 * and Clone builds a copy through the copy constructor, so the clone keeps this concrete type.
 */
using System.ComponentModel;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherUseHandSignal : TeacherAction
    {
        public TeacherUseHandSignal()
        {
            Name = "TeacherUseHandSignal";
            Text = Localizer.Instance.GetString(StringId.TeacherUseHandSignal);
        }
        public TeacherUseHandSignal(TeacherUseHandSignal other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherUseHandSignal(this);
        }
    }
}
