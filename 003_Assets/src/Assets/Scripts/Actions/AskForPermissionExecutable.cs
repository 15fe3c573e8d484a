/*
 * Action with a 5-second default. Because the base Starting only adopts scripted durations above
 * 5, any longer scripted value replaces it.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class AskForPermissionExecutable : ExecutableAction
	{
		public AskForPermissionExecutable()
			: base()
		{
			Duration = 5f;
		}

	    public override string ToString()
	    {
	        return "AskForPermissionExecutable";
	    }
    }
}
