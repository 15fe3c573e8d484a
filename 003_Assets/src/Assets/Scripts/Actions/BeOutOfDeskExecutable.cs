/*
 * Action with a 60-second default duration and no behaviour of its own beyond a fixed ToString
 * name.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class BeOutOfDeskExecutable : ExecutableAction
	{
		public BeOutOfDeskExecutable()
			: base()
		{
			Duration = 60f;
		}

	    public override string ToString()
	    {
	        return "BeOutOfDeskExecutable";
	    }
    }

}
