/*
 * Question action that creates its own HaveQuestion data action in the constructor, lasts 25 and
 * plays the have-question animation once the base start has run.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class HaveQuestionExecutable : ExecutableAction
    {
        public HaveQuestionExecutable()
        {
            Duration = 25;
            Action = new HaveQuestion();
        }

        public override string ToString()
        {
            return "HaveQuesetionExecutable";
        }

        public override void Starting()
        {
            base.Starting();

            Actor.AnimController.SetStudentAnimation(StudentAnim.HaveQuestion);
        }
    }
}
