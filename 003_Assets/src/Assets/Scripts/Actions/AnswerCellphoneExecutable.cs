/*
 * Student action with a 15-second default duration that shows the texting billboard icon; its
 * other behaviour comes from the base classes.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class AnswerCellphoneExecutable : StudentExecutableAction
	{
		public AnswerCellphoneExecutable()
			: base()
		{
			Duration = 15f;
			Icon = PrefabType.TextingBillboardIcon;
		}
	}
}
