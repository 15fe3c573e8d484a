/*
 * Walks the actor to a named waypoint along a path from the event manager, heading for one point
 * at a time at 1 unit per second of game time. It moves to the next point once within 0.2 units.
 * Students also turn smoothly toward each point, while teachers move without auto-rotation and
 * have the start of their path trimmed. Animation speed is set on start and reset to 0 on arrival
 * and in Completing. A missing waypoint or an empty path makes Execute fail.
 */
using System.Collections.Generic;
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class MoveExecutable : ExecutableAction
	{
		private Vector3 _target;
		private Vector3 _curTarget;
        private List<Vector3> _path;
        /// <summary>
        /// Distance per second of KarmaTime, also used as a factor in the animation speed.
        /// </summary>
        private const float WalkSpd = 1f;
        /// <summary>
        /// Starts at 10, so the animation speed set in Starting is 1 × 10 = 10. It is then replaced
        /// by the turn rate used in Execute: 1 for teachers and 6.5 for students.
        /// </summary>
        private float RotateSpd = 10f;
        private bool _isPathEmpty;
		/// <summary>
		/// Set for teachers on their first movement step and never cleared.
		/// </summary>
		private bool _disableAutoRotation;

		public MoveExecutable()
			: base()
		{
		    Duration = int.MaxValue; // This action doesn't end with Tempo
		}

	    /// <summary>
	    /// Prepends Stand only when the actor's Animator has Sit set; otherwise the sequence is
	    /// just Move.
	    /// </summary>
	    public override List<BaseAction> GetSequence()
	    {
	        var sequence = new List<BaseAction> {
	            new Stand(),
	            new Move()
	        };

	        if (!Actor.Animator.GetBool("Sit"))
	        {
	            sequence.RemoveAt(0);
	        }

	        return sequence;
	    }

	    public override void Starting()
		{
			// Unlike Look, this calls base.Starting, so a scripted duration above 5 replaces
			// int.MaxValue and can end the move by time.
			base.Starting();

			var target = GameObject.Find(ActionAs<ScenarioManagerLibrary.LectureFlowNamespace.Move>().Waypoint);
			
			// Returning here leaves _path null, which makes Execute return Failed.
			if(target == null)
			{
				Debug.LogError("Target with name : " + ActionAs<ScenarioManagerLibrary.LectureFlowNamespace.Move>().Waypoint + " couldn't be found. Aborting move");
				return;
			}

			_target = target.transform.position;
			_path = KarmaManagers.EventManager.GetPath(Actor.transform.position, _target);
            // Flags the empty path so Execute returns Failed.
            if (_path.Count == 0)
            {
                _isPathEmpty = true;
                return;
            }
			// Taken before any trimming, so a teacher still walks to the original first point.
			_curTarget = _path[0];

            if (_path.Count > 0)
            {
				if(Actor is TeacherAvatar)
				{
					// Teachers then drop that first point and every leading point that is level
					// with or behind the start relative to the target direction (dot product ≤ 0).
					// For example, with the start at (0,0,0) and the target at (10,0,0), a point
					// at (-1,0,2) gives -10 and is dropped.
					_path.RemoveAt(0);
					var targetPos = target.transform.position;
					var curPos = Actor.transform.position;
					var targetDiff = targetPos - curPos;
					while (_path.Count > 0 && Vector3.Dot(_path[0] - curPos, targetDiff) <= 0)
					{
						_path.RemoveAt(0);
					}
				}

				if(Actor is TeacherAvatar)
				{
					// Teachers get the Animator's Speed float directly; students go through their
					// AnimController.
					Actor.GetComponent<Animator>().SetFloat("Speed", WalkSpd * RotateSpd);
				}
				else
				{
					Actor.AnimController.SetSpeed(WalkSpd * RotateSpd);
				}
                RotateSpd = Actor is TeacherAvatar ? 1f : 6.5f * WalkSpd;
            }
            else
            {
                _isPathEmpty = true;
            }
		}

        protected override ActionState Execute()
        {
            // Fails on the first step when Starting found no waypoint or no path.
            if (_path == null || _isPathEmpty) return ActionState.Failed;
            // A squared distance of 0.04 means the point counts as reached within 0.2 units.
            if ((Actor.transform.position - _curTarget).sqrMagnitude > 0.04f)
            {
                // Move
                var forward = Vector3.ProjectOnPlane(_curTarget - Actor.transform.position, Vector3.up);
                if (Actor is TeacherAvatar) _disableAutoRotation = true;
                // The Slerp fraction is deltaTime × RotateSpd, for example 0.02 × 6.5 = 0.13 of
                // the remaining turn per frame; it is skipped once within 1 degree.
                if (!_disableAutoRotation && Vector3.Angle(forward, Actor.transform.forward) > 1f)
                {
                    var shouldFaceRotation = Quaternion.LookRotation(forward, Vector3.up);
                    Actor.transform.rotation = Quaternion.Slerp(Actor.transform.rotation, shouldFaceRotation, KarmaTime.DeltaTime * RotateSpd);
                }

                // Uses KarmaTime.DeltaTime directly, whatever UseKarmaTime says.
                Actor.transform.position += forward.normalized * (WalkSpd * KarmaTime.DeltaTime);
                Debug.DrawLine(Actor.transform.position, _curTarget, Color.red);
            }
            else
            {
                // Once the current point is reached, takes the next one, or stops the walk
                // animation and succeeds when none remain.
                if (_path.Count > 0)
                {
                    _curTarget = _path[0];
                    _path.RemoveAt(0);
                }
                else
                {
                    if (Actor is TeacherAvatar)
                    {
                        Actor.GetComponent<Animator>().SetFloat("Speed", 0);
                    }
                    else
                    {
                        Actor.AnimController.SetSpeed(0);
                    }
                    return ActionState.Success;
                }
            }
            return ActionState.Active;
        }

		/// <summary>
		/// Resets speed again after the base step, covering runs that end by Stop or by time
		/// instead of by arrival.
		/// </summary>
		public override void Completing()
		{
			base.Completing();
			if(Actor is TeacherAvatar)
			{
				Actor.GetComponent<Animator>().SetFloat("Speed", 0);
			}
			else
			{
				Actor.AnimController.SetSpeed(0f);
			}
		}
	}
}
