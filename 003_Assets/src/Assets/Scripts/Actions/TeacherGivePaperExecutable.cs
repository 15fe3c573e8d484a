/*
 * Gives an activity paper to a student. The constructor wraps fixed text in a
 * TeacherCallParticipate action, so base.Starting shows that text rather than a localized one.
 * Starting then lifts the time limit, and Execute shows the paper object on the target.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;using Assets.Scripts.Managers;

namespace Assets.Scripts.Actions
{
    /// <summary>
    ///     Teacher gives paper to the student!
    /// </summary>
    public class TeacherGivePaperExecutable : TeacherExecutableAction, IInterfaceUpdater
    {
     
        public TeacherGivePaperExecutable()
        {
            //-------Initialize teacher callParticipate action ----------------//
            TeacherCallParticipate callParticipate = new TeacherCallParticipate
            {
                Text = "<give paper text>",
                Name = "Teacher give paper",
            };

            Action = callParticipate;
            //-----------------------------------------------------------//
        }

        public override void Starting()
        {
            base.Starting();

            // int.MaxValue keeps the timer from ending the action, which has to be ended by other
            // means.
            Duration = int.MaxValue;
        }

        protected override ActionState Execute()
        {
            // TargetId -2 ends with Success without showing a paper. Any other id needs Target to
            // be a StudentAvatar, or the cast throws.
            if (Action.TargetId == -2)
            {
                return ActionState.Success;
            }
            ((StudentAvatar)Target).ShowObject("ActivityPaper");
            return ActionState.Success;
        }

     
        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.GIVE_PAPER_TO_STUDENT);
        }
    }
}
