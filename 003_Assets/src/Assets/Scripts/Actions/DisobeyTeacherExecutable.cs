/*
 * Action with a 10-second default duration and no behaviour of its own beyond a fixed ToString
 * name.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class DisobeyTeacherExecutable : ExecutableAction
	{
		public DisobeyTeacherExecutable()
			: base()
		{
			Duration = 10f;
		}

	    public override string ToString()
	    {
	        return "DisobeyTeacherExecutable";
	    }
    }

}
