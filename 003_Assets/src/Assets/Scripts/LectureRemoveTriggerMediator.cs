/*
 * Fires when a teacher lecture of a given action type stops being active. Each Check call compares
 * the lecture executables now among the flow listeners with a snapshot from the previous call. It
 * returns true when one that was there before is gone and its action has the same runtime type as
 * the trigger's lecture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts
{
    public class LectureRemoveTriggerMediator : TriggerMediator
    {
        private readonly TeacherLecture _lectureToBeRemoved;
        /// <summary>
        /// Lectures that were active on the last call returning false; it starts empty, so the
        /// first call can only return false.
        /// </summary>
        private HashSet<ExecutableAction> _prevLectures = new HashSet<ExecutableAction>();

        public LectureRemoveTriggerMediator(KarmaTrigger trig) : base(trig)
        {
            var _lectureTrigger = trig as LectureRemoveTrigger;
            _lectureToBeRemoved = _lectureTrigger.LectureAction;
        }

        public override void SetCheckFunction(List<ExecutableAction> flowExecActions, List<MissionMediator> flowMediators,
            Dictionary<int, NpcAvatar> npcAvatars, TeacherAvatar teacherAvatar, List<FlowEntry> listeners)
        {
            Check = () =>
            {

                var activeLectures = listeners.Select(x => x.Executable).Where(x => x is TeacherLectureExecutable).ToList();
                _prevLectures.ExceptWith(activeLectures);
                if (_prevLectures.Any(x => x.Action.GetType() == _lectureToBeRemoved.GetType()))
                {
                    return true;
                }
                else
                {
                    // The snapshot is refreshed only on a false result, so after a match the
                    // removed lecture stays in the set and later calls keep returning true until
                    // it is listed again.
                    _prevLectures = new HashSet<ExecutableAction>(activeLectures);
                    return false;
                }
            };
        }
    }
}
