/*
 * Shared base for teacher actions aimed at students or the class. Starting fills in localized text
 * when the action has none, shows that text in a speech bubble and turns a student target's gaze
 * to the teacher. Completing resolves the student action this one answers. ApplyDealMethod's
 * result picks correct, wrong or neutral handling, which stops or keeps that action, sets
 * ActionResult and shows dealing feedback. Completing then stores a random per-type cooldown on
 * the student and closes the bubble.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;using Assets.Scripts.Managers;
using ScenarioManagerLibrary.AISettingsNamespace.Reasoner;
namespace Assets.Scripts.Actions
{
    public abstract class TeacherExecutableAction : ExecutableAction
    {
        /// <summary>
        /// Set in Starting and closed in Completing; it stays null when a subclass skips
        /// base.Starting.
        /// </summary>
        protected SpeechView SpeechView;

        protected TeacherExecutableAction()
        {
        }

        /// <summary>
        /// Null when the actor is not a TeacherAvatar, because the as-cast yields null instead of
        /// throwing.
        /// </summary>
        protected TeacherAvatar TeacherActor => Actor as TeacherAvatar;

        /// <summary>
        /// This class sets it only in the correct and wrong deal branches of Completing and leaves
        /// it unchanged otherwise.
        /// </summary>
        public TeacherExecutableActionResult ActionResult { get; protected set; }

        public override bool Precheck(TeacherAvatar teacher)
        {
            if (Target is StudentAvatar)
            {
                bool flag = teacher.History.Exists(x => x.GetType() == GetType() && x.Target == Target);

                if (flag)
                {
                    return base.Precheck(teacher);
                }
                else
                {
                    return base.Precheck(teacher);
                }
            }
            else
            {
                return base.Precheck(teacher);
            }

        }

        public override void Starting()
        {


            // Text is filled before the bubble opens, so an action that came without text shows
            // its localized StringId string. Subclasses that set Text before calling base keep
            // their own text.
            if (string.IsNullOrEmpty(Action.Text))
            {
                Action.Text = Localizer.Instance.GetString(Action.StringId);
            }

            SpeechView = KarmaManagers.InterfaceManager.ShowSpeech(Action.Text, Percentage);

            if (Target is StudentAvatar)
            {
                Target.GetComponent<GazeBehaviour>().ForceChangeGazeTarget(TeacherGazeInteractions.teacherGazeTarget);
            }
        }


        public override void Completing()
        {
            // Dealing is resolved only when this action answers a student action
            // (TargetExecutableAction) and the target is a student.
            if (TargetExecutableAction != null && Target is StudentAvatar)
            {
                var studentTargetAvatar = Target as StudentAvatar;
                // The return value picks the branch: 1 means correct, -1 wrong and 0 neither. Any
                // other value only gets the cooldown and bubble close below. The value is also
                // kept on the avatar as dealtActionState.
                int studentState = studentTargetAvatar.ApplyDealMethod(this, TargetExecutableAction);
                studentTargetAvatar.dealtActionState = studentState;
                var interfaceManager = KarmaManagers.InterfaceManager;

                if (studentState == 1)
                {
                    // Correct deal: the student action and each child executable are stopped with
                    // Failed, and the action is marked DealedCorrectly.
                    TargetExecutableAction.Stop(ActionState.Failed);
                    TargetExecutableAction.ChildrenExecutables.ForEach(x => x.Stop(ActionState.Failed));
                    ((StudentAction)(TargetExecutableAction.Action)).DealedState = ActionDealedState.DealedCorrectly;
                    ActionResult = TeacherExecutableActionResult.DealedCorrectly;

                    if (Target.CurrentActions != null && Target.CurrentActions.Count > 0)
                    {
                        int score;
                        // The cast requires the scenario's ReasonerData to be a
                        // SimpleReasonerData, otherwise it throws InvalidCastException. Entries
                        // are matched by action name, and the deal key is Action.ToString(). For
                        // example, an entry whose CorrectDealDictionary maps that key to 3 gives
                        // feedback 3.
                        var reasonerData = ((SimpleReasonerData)interfaceManager.GetGameState().Scenario.AISettings.ReasonerData).ActionList;
                        var targetScore =
                            reasonerData.Find(a => a.Action.Name == TargetExecutableAction.Action.Name);
                        // A dealt student action with no reasoner entry, or a deal with no entry in
                        // its CorrectDealDictionary, scores 1.
                        if (targetScore == null || !targetScore.CorrectDealDictionary.TryGetValue(Action.ToString(), out score)) score = 1;
                        // With scoring off no feedback is given; the cooldown and speech close
                        // below still run.
                        if (!KarmaManagers.InterfaceManager.GetGameState().Scenario.ScoreDisabled)
                            interfaceManager.InitializeDealingFeedback(score);
                    }
                }
                else if (studentState == -1)
                {
                    // Wrong deal: the student action and its children are stopped the same way,
                    // marked DealedWrong, and feedback 0 is shown.
                    TargetExecutableAction.Stop(ActionState.Failed);
                    TargetExecutableAction.ChildrenExecutables.ForEach(x => x.Stop(ActionState.Failed));
                    ((StudentAction)(TargetExecutableAction.Action)).DealedState = ActionDealedState.DealedWrong;
                    ActionResult = TeacherExecutableActionResult.DealedWrong;
                    KarmaManagers.InterfaceManager.InitializeDealingFeedback(0);
                    if (Target.CurrentActions != null && Target.CurrentActions.Count > 0)
                    {
                        if (!KarmaManagers.InterfaceManager.GetGameState().Scenario.ScoreDisabled)
                            interfaceManager.InitializeDealingFeedback(0);
                    }
                }
                else if (studentState == 0)
                {
                    // Neither correct nor wrong: the student action keeps running, and feedback -1
                    // is shown while the target still has current actions.
                    if (Target.CurrentActions != null && Target.CurrentActions.Count > 0)
                    {
                        interfaceManager.InitializeDealingFeedback(-1);
                    }
                }
            }

            if (Target is StudentAvatar)
            {
                var studentTarget = Target as StudentAvatar;
                // The cooldown is drawn between CooldownMin and CooldownMax and keyed by the
                // action's type, so a later action of the same type on this student overwrites it.
                // Action must be a TeacherAction, or the as-cast gives null and the read throws.
                var dealingCooldown = UnityEngine.Random.Range((Action as TeacherAction).CooldownMin, (Action as TeacherAction).CooldownMax);
                studentTarget.DealingCooldowns[Action.GetType()] = dealingCooldown;

            }


            // Nothing is closed when no bubble was opened.
            if (SpeechView != null)
            {
                KarmaManagers.InterfaceManager.CloseWindow(PanelTypes.Speech, SpeechView);
            }
        }

    }
}
