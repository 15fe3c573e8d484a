/*
 * Action that copies the click type and board coordinates from the scripted ClickOnBoard data into
 * its own ClickOnBoard action, caching a trimmed type and a Vector2 position, and then succeeds on
 * its first executed frame.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class ClickOnBoardExecutable : ExecutableAction
	{
		public ClickOnBoardExecutable()
			: base()
		{
			Action = new ClickOnBoard();
			Duration = int.MaxValue; // This action doesn't end with Tempo
		}

		string ClickType { get; set; }
		Vector2 ClickPos { get; set; }
        
        /// <summary>
        /// Skips base.Starting, so a scripted duration never replaces int.MaxValue. Each ActionAs
        /// call logs an error and returns null when Action is not the library ClickOnBoard type.
        /// </summary>
        public override void Starting()
        {
			(Action as ClickOnBoard).ClickType = ActionAs<ScenarioManagerLibrary.LectureFlowNamespace.ClickOnBoard>().ClickType;
			ClickType = (Action as ClickOnBoard).ClickType;
			// Strips surrounding whitespace, so a type read with leading or trailing spaces
			// matches its bare form.
			ClickType = ClickType.Trim();
			(Action as ClickOnBoard).ClickX = ActionAs<ScenarioManagerLibrary.LectureFlowNamespace.ClickOnBoard>().ClickX;
			(Action as ClickOnBoard).ClickY = ActionAs<ScenarioManagerLibrary.LectureFlowNamespace.ClickOnBoard>().ClickY;
            ClickPos = new Vector2((Action as ClickOnBoard).ClickX, (Action as ClickOnBoard).ClickY);
            }

            /// <summary>
            /// Returning Success on the first step ends the run one frame later, regardless of the
            /// huge Duration.
            /// </summary>
            protected override ActionState Execute()
        {

			return ActionState.Success;
		}

		/// <summary>
		/// An empty override that skips the base reset to StudentAnim.None.
		/// </summary>
		public override void Completing()
		{
		}
	}
}
