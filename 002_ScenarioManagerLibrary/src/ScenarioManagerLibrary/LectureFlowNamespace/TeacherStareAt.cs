/*
 * A teacher action with an editor-marked Lookpoint field, which the copy constructor copies so
 * Clone keeps it.
 */
using System.ComponentModel;
using ScenarioManagerLibrary.CommonNamespace;
using EditorAttribute = ScenarioManagerLibrary.CommonNamespace.EditorAttribute;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherStareAt : TeacherAction
    {
        [Editor]
        public string Lookpoint;
        public TeacherStareAt()
        {
            Name = "TeacherStareAt action.";
            Text = Localizer.Instance.GetString(StringId.TeacherStareAt);
        }

        public TeacherStareAt(TeacherStareAt other) : base(other)
        {
            Lookpoint = other.Lookpoint;
        }

        public override BaseAction Clone()
        {
            return new TeacherStareAt(this);
        }
    }
}
