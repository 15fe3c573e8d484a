/*
 * A teacher hand-signal action whose only custom behaviour is returning its localized verb as its
 * display text.
 */
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherUseHandSignalExecutable : TeacherExecutableAction
    {
        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.TEACHER_USE_HAND_SIGNAL_VERB);
        }
    }
}
