/*
 * Action with a 15-second default duration and no behaviour of its own; a scripted duration above
 * 5 replaces it at start.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class CommentFrequentlyExecutable : ExecutableAction
	{
		public CommentFrequentlyExecutable()
			: base()
		{
			Duration = 15f;
		}

	    public override string ToString()
	    {
	        return "CommentFrequentlyExecutable";
	    }
    }

}
