/*
 * Action with a 1-second default duration and no behaviour of its own beyond a fixed ToString
 * name.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class CloseBoardExecutable : ExecutableAction
	{
		public CloseBoardExecutable()
			: base()
		{
			Duration = 1f;
		}

	    public override string ToString()
	    {
	        return "CloseBoardExecutable";
	    }
    }
}
