/*
 * Teacher question action: on start it picks a random question from the data action, shows it as
 * the action text, sizes the duration by its length and, after the base start, temporarily raises
 * the target's gaze attractiveness.
 */
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class TeacherAskQuestionExecutable : TeacherExecutableAction
    {
        TeacherAskQuestion _baseAction;

        public TeacherAskQuestionExecutable()
        {
        }

        public override void Starting()
        {
            _baseAction = this.ActionAs<TeacherAskQuestion>();

            var questionString = _baseAction.Questions.Random();
            Action.Text = questionString;
            // 0.05 per character with a floor of 5: 60 characters give 3, so 5 is used; 200
            // characters give 10.
            Duration = Mathf.Max(questionString.Length * 50f / 1000f, 5f); // sec per char

            base.Starting();

            GazeManager.IncreaseTargetAttractivenessTemporarily(Target.GetComponent<GazeBehaviour>().attachedGazeTarget, 2, 5);
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.ExecAskQuestion);
        }

        public override void Completing()
        {
            base.Completing();

            
        }
    }
}
