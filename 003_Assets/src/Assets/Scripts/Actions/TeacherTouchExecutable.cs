/*
 * A teacher touch action whose only custom behaviour is returning its localized verb as its
 * display text.
 */
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherTouchExecutable : TeacherExecutableAction
    {
        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.TEACHER_TOUCH_VERB);
        }
    }
}
