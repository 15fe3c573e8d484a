/*
 * Student action that adds nothing of its own, so its duration, icon and behaviour are whatever
 * StudentExecutableAction sets.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class AnswerQuestionExecutable : StudentExecutableAction
	{
		public AnswerQuestionExecutable()
			: base()
		{
		}
    }
}
