/*
 * Contract for the lecture flow: LoadFlow seeds it from save data and a LectureFlow, Update
 * advances it with the teacher avatar, and OnActionCompleted feeds finished actions back in. It
 * communicates outward through events, which are requests to fire an action or mission, register
 * an action or complete missions, and notices that FlowEntry items were registered or removed.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Managers
{
    /// <summary>
    /// ignoreSequence defaults to false, so handlers receive false unless the raiser passes true.
    /// </summary>
    public delegate void ActionRegisterRequest(TriggerMediatorSet mediatorSet, ExecutableAction ac, bool ignoreSequence = false);
    /// <summary>
    /// Missions arrive as a Stack, so enumerating or popping yields the most recently pushed
    /// mission first.
    /// </summary>
    public delegate void MissionCompleteRequest(Stack<MissionMediator> missionMediators);

    public delegate void MissionFireRequest(MissionMediator missionMediator);

    public delegate void ActionFireRequest(ExecutableAction executableAction);

    public delegate void ActionRegister(FlowEntry executableAction);

    public delegate void ActionRemove(FlowEntry flowEntry);

    public delegate void OnActionRegistered(ExecutableAction ac);
    
    public interface IFlowManager
    {
        event ActionFireRequest OnActionFireRequest;
        event MissionFireRequest OnMissionFireRequest;

        event ActionRegisterRequest OnActionRegisterRequest;

        event MissionCompleteRequest OnMissionComplete;

        event ActionRegister OnActionRegistered;
        event ActionRemove OnActionRemoved;

        /// <summary>
        /// Takes the flow from the scenario
        /// </summary>
        /// <param name="flow">The events and missions to start with</param>
        void LoadFlow(SaveData saveData, LectureFlow flow, IClassroomObjectsManager objManager);

        void Update(TeacherAvatar teacherAvatar);

        void OnActionCompleted(Assets.Scripts.Actions.ActionCompletedArgs ev);

        void RegisterAction(TriggerMediatorSet mediatorSet, ExecutableAction ac);

        /// <summary>
        /// Add upcoming FlowEntries afterready mission checks
        /// </summary>
        void Recalculate();

        SaveData GetSaveState(int time);

        void AddLecture(ExecutableAction execAction);
        void RemoveLecture(FlowEntry flowEntry);
    }
}
