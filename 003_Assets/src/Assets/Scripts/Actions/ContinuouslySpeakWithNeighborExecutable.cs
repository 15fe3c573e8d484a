/*
 * Action with a 60-second default duration and no behaviour of its own; a scripted duration above
 * 5 replaces it at start.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class ContinuouslySpeakWithNeighborExecutable : ExecutableAction
	{
		public ContinuouslySpeakWithNeighborExecutable()
			: base()
		{
			Duration = 60f;
		}

	    public override string ToString()
	    {
	        return "ContinuouslySpeakWithNeighborExecutable";
	    }
    }
}
