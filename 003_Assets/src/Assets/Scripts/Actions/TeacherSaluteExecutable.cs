/*
 * Teacher action for greeting the class. It runs a 3-second TeacherSalute, after which each target
 * student is given a Sit action through the event manager.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherSaluteExecutable : TeacherExecutableAction
    {
        public TeacherSaluteExecutable() : base()
        {
            this.Action = new TeacherSalute();
            this.Duration = 3f;
        }

        public override void Completing()
        {
            base.Completing();
            // Sit actions are queued only after base.Completing has run, and only when Targets is
            // not null.
            if (Targets != null)
                foreach (var student in Targets)
                {
                    ExecutableAction sitAction = KarmaManagers.ActionFactory.CreateAction(typeof(Sit), student);
                    KarmaManagers.EventManager.Register(null, sitAction, false);
                }
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.SALUTE);
        }
    }
}
