/*
 * A teacher action with no fields of its own: the constructor sets Name and the localized Text,
 * and Clone makes a copy through the copy constructor, so the clone keeps this type.
 */
using System.ComponentModel;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherSpeak : TeacherAction
    {
        public TeacherSpeak()
        {
            Name = "TeacherSpeak";
            Text = Localizer.Instance.GetString(StringId.TeacherSpeak);
        }

        public TeacherSpeak(TeacherSpeak other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherSpeak(this);
        }
    }
}
