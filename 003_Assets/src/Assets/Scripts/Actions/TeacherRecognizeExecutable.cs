/*
 * Teacher action for recognizing a student, with a follow-up decided on completion.
 */
using System;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherRecognizeExecutable : TeacherExecutableAction
    {

        public TeacherRecognizeExecutable ()
        {
            this.Action = new TeacherRecognize();
        }

		public override void Completing ()
		{
			base.Completing ();

			// An AskQuestion action is created only when the target's current action is a
			// HaveQuestionExecutable. It is given Target and then Actor as arguments and is
			// registered. Any other target action leads to nothing further.
			if (TargetExecutableAction is HaveQuestionExecutable) {
				ExecutableAction askQuestion = KarmaManagers.ActionFactory.CreateAction (typeof(AskQuestion), Target, Actor);
				KarmaManagers.EventManager.Register(null, askQuestion, false);
			}
		}


        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.RECOGNIZE);
        }
    }
}
