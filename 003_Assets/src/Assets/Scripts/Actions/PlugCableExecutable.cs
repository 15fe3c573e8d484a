/*
 * Teacher cable-plugging action that wraps a new PlugCable data action and overrides Starting and
 * Completing with empty bodies, skipping the base logic.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Actions
{
    public class PlugCableExecutable : TeacherExecutableAction
    {
        public PlugCableExecutable()
        {
            Action = new PlugCable();
        }

        public override void Starting()
        {
        }

        public override void Completing()
        {
        }
    }
}
