/*
 * Action with a 20-second default duration and no behaviour of its own; ToString returns the class
 * name as a fixed literal.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class ArriveLateExecutable : ExecutableAction
	{
		public ArriveLateExecutable()
			: base()
		{
			Duration = 20f;
		}

	    public override string ToString()
	    {
	        return "ArriveLateExecutable";
	    }
    }
}
