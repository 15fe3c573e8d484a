/*
 * Tracks one mission's progress against the teacher's action history. It keeps its own copies of
 * the required teacher actions and of the student actions to deal with, and prunes entries whose
 * avatars are not in place. It decides whether the mission is active, successful or failed.
 * Expected order: construct, Fire to activate and prune, StartRecord, then CheckProgress and
 * Update while running, and FinalizeRecord to copy the outcome into Record. Fire, Update and
 * OnActionCompleted all write the shared _missionState.
 */
using System;
using System.Collections.Generic;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Actions;
using UnityEngine;

namespace Assets.Scripts {

    public class MissionMediator {

        private MissionState _missionState;
        private float _currentTime;
        public MissionMediator(Mission mission) {
            Record = new MissionRecord {Mission = mission};
            // The actions are copied into this object's own lists, so later removals leave the
            // mission's lists unchanged.
            mission.RequiredActions.ForEach(reqAc => _requiredActions.Add(reqAc));
            mission.ActionsToDeal.ForEach(acToDeal => _actionsToDeal.Add(acToDeal));
        }

        public Mission Mission{
            get { return Record.Mission; }
        }

        public MissionState MissionState {
            get { return _missionState; }
        }

        public MissionRecord Record { get; set; }

        private readonly List<TeacherAction> _requiredActions = new List<TeacherAction>();
        private readonly List<StudentAction> _actionsToDeal = new List<StudentAction>();
        /// <summary>
        /// Executed actions already matched to a deal action. This makes each one count toward at
        /// most one deal action.
        /// </summary>
        private readonly HashSet<ExecutableAction> _countedDealActions = new HashSet<ExecutableAction>();

        public int CurrentActionToDealIndex { get; private set;}
        public int CurrentReqActionIndex { get; private set;}

        public void Fire(Dictionary<int, NpcAvatar> npcAvatars) {
            _missionState = MissionState.Active;

            // Kept when the target id is absent or negative; removed only when the target exists
            // but is not in place for the action.
            _requiredActions.RemoveAll(reqAc => { 
                if(!npcAvatars.ContainsKey(reqAc.TargetId)) {
                       return false;
                }

                return (reqAc.TargetId >= 0) && !npcAvatars[reqAc.TargetId].IsInPlaceFor(reqAc); });

            _actionsToDeal.RemoveAll(reqAc => !npcAvatars[reqAc.TargetId].IsInPlaceFor(reqAc));


        }

        public void StartRecord() {
            Record.StartTime = (int) KarmaTime.Time;
            Record.MissionState = MissionState.Active;
        }

        public void FinalizeRecord() {
            Record.FinishTime = (int)KarmaTime.Time;
            Record.Success = _missionState == MissionState.Succesful;
            Record.MissionState = _missionState;
        }

        public bool CheckProgress(TeacherAvatar teacherAvatar, UnityGameState state) {
            if (MissionState!=MissionState.Active) {
                Debug.LogError("Mission check progress error AT START -- state is : [" + MissionState + "] mission text is [" + Record.Mission.MissionText+"]");
            }

            _requiredActions.RemoveAll(reqAc => {
                var targetId = reqAc.TargetId;
                return (targetId >= 0) && !state.NpcAvatars[targetId].IsInPlaceFor(reqAc);
            });

            _actionsToDeal.RemoveAll(reqAc => !state.NpcAvatars[reqAc.TargetId].IsInPlaceFor(reqAc));

            if(_actionsToDeal.Count != 0) {

                // Iterates over a copy, because OnActionCompleted can remove entries from
                // _actionsToDeal.
                foreach (var acToDeal in _actionsToDeal.ToArray())
                {
                    var foundAction = teacherAvatar.History.FindFirst(exAc =>
                        exAc.TargetExecutableAction != null && !_countedDealActions.Contains(exAc.TargetExecutableAction)
                        && exAc.TargetExecutableAction.Action.IsEqual(acToDeal));
                    if(foundAction != null) {
                        _countedDealActions.Add(foundAction.TargetExecutableAction);
                        var missionState = OnActionCompleted(foundAction.TargetExecutableAction);

                        // true means the mission has just ended, whether successfully or not, and
                        // stops further checking; Active moves on to the next entry.
                        switch(missionState) {
                            case MissionState.Active:
                                continue;

                            case MissionState.Succesful:
                                return true;

                            case MissionState.Failed:
                                return true;
                        }
                    }
                }
            }

            if(_requiredActions.Count != 0)
            {
                // Replays the whole teacher history through OnActionCompleted on every call.
                foreach (var exAc in teacherAvatar.History.GetActions())
                {
                    var missionState = OnActionCompleted(exAc);

                    switch (missionState)
                    {
                        case MissionState.Active:
                            continue;

                        case MissionState.Succesful:
                            return true;

                        case MissionState.Failed:
                            return true;
                    }
                }
            }

            if(MissionState!=MissionState.Active) {
                Debug.LogError("Mission check progress error AT END -- state is : [" + MissionState + "] mission text is [" + Record.Mission.MissionText+"]");
            }


            // false means no action in this pass ended the mission.
            return false;
        }

        public MissionState Update(float dt) {
            _currentTime += dt;

            // Time-based only: passing Timeout gives Failed; otherwise the state becomes Active,
            // overwriting any earlier result. For example, with Timeout 60, Failed starts once
            // more than 60 s have accumulated.
            _missionState = _currentTime > Record.Mission.Timeout ? MissionState.Failed : MissionState.Active;

            return _missionState;
        }

        public MissionState OnActionCompleted(ExecutableAction completedAction) {
            bool firstHappened = false;
            bool secondHappened = false;

            bool failCondition = false;

            // When the actor is out of place, required actions targeting it and deal actions it
            // performs are dropped.
            if(!completedAction.Actor.IsInPlaceFor(completedAction.Action)) {
                _requiredActions.RemoveAll(reqAc => reqAc.TargetId == completedAction.Actor.AvatarId);
                _actionsToDeal.RemoveAll(acToDeal => acToDeal.ActorId == completedAction.Actor.AvatarId);
            }

            if(_requiredActions.Count > 0 && CurrentReqActionIndex < _requiredActions.Count) {
                // In ordered mode only the next action in line counts. For [A, B], completing B
                // first does nothing; A then B moves the index to 2, which equals the count and
                // completes the first part.
                if(Record.Mission.OrderedRequiredActions) {
                    if(completedAction.Action.IsEqual((TeacherAction) _requiredActions[CurrentReqActionIndex])) {
                        CurrentReqActionIndex++;
                        if(CurrentReqActionIndex == _requiredActions.Count) {
                            firstHappened = true;
                        }
                    }
                } else {
                    // Unordered mode removes every entry equal to the action, and the first part
                    // is met once the list is empty.
                    if(_requiredActions.Exists(ac => completedAction.Action.IsEqual(ac)))
                    {
                         _requiredActions.RemoveAll(ac => completedAction.Action.IsEqual(ac));
                        if(_requiredActions.Count == 0) {
                            firstHappened = true;
                        }
                    }
                }
            } else {
                firstHappened = true;
            }


            // Deal actions advance a counter without any order. With two to deal, two correctly
            // dealt completions meet the second part. A NotDealed completion fails the mission.
            if(_actionsToDeal.Count > 0 && CurrentActionToDealIndex < _actionsToDeal.Count) {
                if(_actionsToDeal.Exists(ac => completedAction.Action.IsEqual(ac))) {
                    if((completedAction.Action as StudentAction).DealedState == ActionDealedState.DealedCorrectly) {
                        CurrentActionToDealIndex++;
                        if(CurrentActionToDealIndex == _actionsToDeal.Count) {
                            secondHappened = true;
                            
                        }
                    } else if ((completedAction.Action as StudentAction).DealedState == ActionDealedState.NotDealed) {
                        failCondition = true;
                    }
                }
            } else {
                secondHappened = true;
            }

            // Success needs both parts; a fail condition overrides it.
            _missionState = (firstHappened && secondHappened) ? MissionState.Succesful : MissionState.Active;

            if(failCondition) {
                _missionState = MissionState.Failed;
            };


            return _missionState;
        }
    }
}
