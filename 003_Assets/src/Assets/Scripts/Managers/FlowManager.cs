/*
 * Keeps a scenario's lecture flow running: it turns a loaded flow into trigger-guarded action
 * groups and missions, fires them as their triggers pass, and keeps the teacher's lecture
 * timetable consistent when lectures are added, removed or recalculated. LoadFlow builds trigger
 * mediators and executable actions and hands every action to OnActionRegisterRequest. Missions go
 * straight into the mission table. On each Update, unfired trigger sets are checked. Passing
 * actions are announced through OnActionFireRequest, and fired missions are pushed onto a stack
 * whose top receives time and action-completion updates. RunningEntry ties these together: it
 * blocks a second lecture from starting until OnActionCompleted clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using Assets.Scripts.Session;
using LitJson;
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts.Managers
{
	public class FlowManager : IFlowManager
	{
		/// <summary>
		/// Action groups keyed by trigger set; a set that appears again gets its actions added to
		/// the existing entry rather than a second entry.
		/// </summary>
		private readonly List<FlowEntry> _listeners;
		/// <summary>
		/// At most one mission per trigger set; RegisterMission rejects a second mission with an
		/// error log.
		/// </summary>
		private readonly Dictionary<TriggerMediatorSet, MissionMediator> _missionMediatorListeners;
		private readonly TeacherAvatar _teacherAvatar;
		private readonly AmbientAvatar _ambientAvatar;
		private readonly IActionFactory _actionFactory;
		/// <summary>
		/// Fired missions in firing order; only the top one is updated or told about completed
		/// actions.
		/// </summary>
		private readonly Stack<MissionMediator> _missionsMediators;
		private readonly Dictionary<int, NpcAvatar> _npcAvatars;
		/// <summary>
		/// Snapshot of the NPCs taken at construction, used when an action targets every NPC at
		/// once.
		/// </summary>
		private readonly List<Avatar> _avatarsList; 

		/// <summary>
		/// Entry whose lecture is currently playing; while set, entries containing a lecture are
		/// held back in Update.
		/// </summary>
		public FlowEntry RunningEntry { get; private set; }  

		public event ActionFireRequest OnActionFireRequest;
		public event MissionFireRequest OnMissionFireRequest;
		public event ActionRegisterRequest OnActionRegisterRequest;
		public event MissionCompleteRequest OnMissionComplete;
		public event ActionRegister OnActionRegistered;
		public event ActionRemove OnActionRemoved;

 

		public FlowManager(TeacherAvatar teacherAvatar, Dictionary<int, NpcAvatar> npcAvatars, AmbientAvatar ambientAvatar) {
			_teacherAvatar = teacherAvatar;
            _ambientAvatar = ambientAvatar;
			_npcAvatars = npcAvatars;
			_avatarsList = _npcAvatars.Values.Cast<Avatar>().ToList();
			_actionFactory = KarmaManagers.ActionFactory;
				
			_listeners = new List<FlowEntry>();
			_missionMediatorListeners = new Dictionary<TriggerMediatorSet, MissionMediator>();
			_missionsMediators = new Stack<MissionMediator>();
		}

		public void LoadFlow(SaveData saveData, LectureFlow flow, IClassroomObjectsManager cm) {
			
			// Lecture actions come first, then the other triggered actions; both are processed the
			// same way from here.
			var triggersActionsTupleList = new List<TriggerActionsTuple>(flow.LectureActions);
			triggersActionsTupleList.AddRange(flow.TriggersActions);
			List<TriggerMissionTuple> triggersMissionsTupleList = flow.TriggersMissions;

			var triggersActionsList = new Dictionary<ScenarioManagerLibrary.CommonNamespace.Tuple<Guid, List<TriggerMediator>>, List<ExecutableAction>>();
			var triggersMissionsList = new Dictionary<ScenarioManagerLibrary.CommonNamespace.Tuple<Guid, List<TriggerMediator>>, MissionMediator>();

			var allActions = new List<ExecutableAction>();

			foreach (var taTuple in triggersActionsTupleList) {
				var mediators = new List<TriggerMediator>();
				foreach (KarmaTrigger trigger in taTuple.Triggers) {
					mediators.Add(TriggerMediator.CreateMediator(trigger));
				}

				var executableActions = new List<ExecutableAction>();

				foreach (var action in taTuple.Actions) {
					List<Avatar> multipleActors, multipleTargets;
					// An actor id that resolves to a group fills multipleActors, and the action is
					// then duplicated once per member below.
					var actor = GetAvatar(action.ActorId, out multipleActors);
					var target = GetAvatar(action.TargetId, out multipleTargets);

					if (multipleActors != null) {
						foreach (var singleActor in multipleActors) {
							ExecutableAction ea = _actionFactory.CreateAction(action, singleActor, target, multipleTargets);
							executableActions.Add(ea);
						}
					} else {
						// A single actor id that matches nothing, such as an unknown NPC id, falls
						// back to the teacher with a warning instead of dropping the action.
						if (actor == null) {
							Debug.LogWarning("No actor specified, using TeacherAvatar as fallback: " + action.GetType());
							actor = _teacherAvatar;
						}
						ExecutableAction ea = _actionFactory.CreateAction(action, actor, target, multipleTargets);
						executableActions.Add(ea);
					}
				}

				triggersActionsList.Add(new ScenarioManagerLibrary.CommonNamespace.Tuple<Guid, List<TriggerMediator>>(taTuple.Id, mediators), executableActions);
				// Every action from every tuple is collected before any check function is set, so
				// a mediator can refer to actions defined in later tuples.
				allActions.AddRange(executableActions);
			}
			foreach (TriggerMissionTuple tmTuple in triggersMissionsTupleList) {
				var mediators = new List<TriggerMediator>();
				foreach (KarmaTrigger trigger in tmTuple.Triggers) {
					mediators.Add(TriggerMediator.CreateMediator(trigger));
				}
				var mm = new MissionMediator(tmTuple.Mission);

				triggersMissionsList.Add(new ScenarioManagerLibrary.CommonNamespace.Tuple<Guid, List<TriggerMediator>>(tmTuple.Id, mediators), mm);
			}

			//Funcion que pasa todas las acciones lectivas de un flow a la lista de espera para que se lancen en e momento designado y lanza las acciones a los mediadores
			foreach (KeyValuePair<ScenarioManagerLibrary.CommonNamespace.Tuple<Guid,List<TriggerMediator>>, List<ExecutableAction>> pair in triggersActionsList) {
				foreach (TriggerMediator mediator in pair.Key.Item2) {
					// Each mediator gets the whole flow (all actions, all missions, avatars and
					// the live listener list) so its check can depend on other parts of the flow.
					mediator.SetCheckFunction(allActions,triggersMissionsList.Values.ToList(), _npcAvatars, _teacherAvatar, _listeners);
					
				}
				TriggerMediatorSet triggerMediatorSet = new TriggerMediatorSet(pair.Key.Item1, pair.Key.Item2);
				foreach (ExecutableAction execAct in pair.Value) {
					// All actions of one tuple share the same TriggerMediatorSet instance, which
					// is what lets RegisterAction group them into one entry.
					OnActionRegisterRequest(triggerMediatorSet, execAct, false);
				}
			}
			
			foreach (KeyValuePair<ScenarioManagerLibrary.CommonNamespace.Tuple<Guid,List<TriggerMediator>>, MissionMediator> pair in triggersMissionsList) {
				foreach (TriggerMediator mediator in pair.Key.Item2) {
					mediator.SetCheckFunction(allActions, triggersMissionsList.Values.ToList(), _npcAvatars, _teacherAvatar, _listeners);
				}
				TriggerMediatorSet triggerMediatorSet = new TriggerMediatorSet(pair.Key.Item1, pair.Key.Item2);
				RegisterMission(triggerMediatorSet, pair.Value);
			}
		}

		/// <summary>
		/// Maps special ids: -1 is the teacher, -2 means every NPC (returned through avatars, with
		/// a null result), -666 is the ambient avatar, and any other id is looked up among the
		/// NPCs, giving null if absent.
		/// </summary>
		private Avatar GetAvatar(int avatarId, out List<Avatar> avatars) {
            avatars = null;
			if (avatarId == -1) {
				return _teacherAvatar;
			}
			if (avatarId == -2) {
				avatars = _avatarsList;
				return null;
			}
		    if (avatarId == -666) {
		        return _ambientAvatar;
		    }
			return _npcAvatars.ContainsKey(avatarId) ? _npcAvatars[avatarId] : null;
		}

		private void RegisterMission(TriggerMediatorSet triggerSet, MissionMediator missionMediator) {
			if (!_missionMediatorListeners.ContainsKey(triggerSet)) {
				_missionMediatorListeners[triggerSet] = missionMediator;
			} else {
				Debug.LogError("Same trigger cannot trig more than one mission");
			}
		}

		public void RegisterAction(TriggerMediatorSet mediatorSet, ExecutableAction ac) {
			// Sets are compared with ==, so the grouping matches on that comparison, usually the
			// same set object.
			if (_listeners.Exists(x => x.TriggerMediatorSet == mediatorSet))
				_listeners.Find(x => x.TriggerMediatorSet == mediatorSet).Executables.Add(ac);
			else
				_listeners.Add(new FlowEntry(mediatorSet, ac));
			// Listeners receive a fresh FlowEntry holding only the new action, not the merged
			// entry.
			if (OnActionRegistered != null)
				OnActionRegistered(new FlowEntry(mediatorSet, ac));
		}

		public SaveData GetSaveState(int time) {
			return null;
		}

		/// <summary>
		/// Inserts a lecture right after the running one and pushes later teacher actions back by
		/// its duration. Example: running lecture triggered at 80 with duration 40 gives an
		/// insertion time of 120; adding a 30-second lecture moves a teacher action at 120 to 150,
		/// and the new lecture gets a time trigger at 120. With nothing running the insertion time
		/// is the current KarmaTime.
		/// </summary>
		public void AddLecture(ExecutableAction execAction) {
			float lastExecutableCompletionTime;
			if (RunningEntry == null) {
				lastExecutableCompletionTime = KarmaTime.Time;
			} else {
				lastExecutableCompletionTime = RunningEntry.TriggerMediatorSet.TrigMedis[0].Time + RunningEntry.Executable.Duration;
			}
			float lengthToAdd = execAction.Action.Duration;
			foreach (FlowEntry entry in _listeners) {
				if (entry.Executable is TeacherExecutableAction) {
					// Tutorial actions keep their times even though they count as teacher actions;
					// only entries at or after the insertion point move.
					if (entry.TriggerMediatorSet.TrigMedis[0].Time >= lastExecutableCompletionTime && !(entry.Executable is TutorialExecutableAction)) {
						entry.TriggerMediatorSet.TrigMedis[0].Time += lengthToAdd;
					    if (OnActionRegistered != null)
					        OnActionRegistered(entry);
					}
				}
			}
			RegisterAction(TriggerMediatorSet.CreateTimeTrigger(lastExecutableCompletionTime), execAction);
			SessionRecorder.RecordLectureFlow("Lecture added", execAction.Action.Name);
		}

		/// <summary>
		/// Removes every entry sharing the lecture's tuple id and pulls later unfired teacher
		/// actions earlier by its duration. Example: removing a 50-second lecture at 200 moves an
		/// entry at 260 to 210, while one exactly at 200 stays put because the comparison is
		/// strict.
		/// </summary>
		public void RemoveLecture(FlowEntry flowEntry) {
			float timeOfRemoved = flowEntry.TriggerMediatorSet.TrigMedis[0].Time;
			float lengthOfRemoved = flowEntry.Executable.Action.Duration;
			// A lecture that has already fired is left alone and no event is raised.
			if (flowEntry.TriggerMediatorSet.Fired)
				return;
			if (OnActionRemoved != null)
				OnActionRemoved(flowEntry);
			_listeners.RemoveAll(x => x.TriggerMediatorSet.TupleId == flowEntry.TriggerMediatorSet.TupleId);	
			foreach (FlowEntry entry in _listeners) {
				if (entry.Executable is TeacherExecutableAction && !entry.TriggerMediatorSet.Fired) {
					if (entry.TriggerMediatorSet.TrigMedis[0].Time > timeOfRemoved) {
						entry.TriggerMediatorSet.TrigMedis[0].Time -= lengthOfRemoved;
					    if (OnActionRegistered != null)
					        OnActionRegistered(entry);
					}
				}
			}
			SessionRecorder.RecordLectureFlow("Lecture removed", flowEntry.Executable.Action.Name);
		}

		public void Update(TeacherAvatar teacherAvatar) {
			foreach (FlowEntry entry in _listeners) {
				// Each trigger set fires at most once; Fired is set only when all its actions were
				// allowed to go.
				if (!entry.TriggerMediatorSet.Fired && entry.TriggerMediatorSet.Check()) {
					bool everyActionCanFire = RunningEntry == null || !entry.Executables.Any(a => a is TeacherLectureExecutable);
					if (everyActionCanFire)
					foreach (ExecutableAction action in entry.Executables) {
						// A lecture cannot start while another runs; the entry stays unfired so it
						// is retried on a later frame, and none of its actions fire until then.
						if (RunningEntry != null && action is TeacherLectureExecutable) {
							everyActionCanFire = false;
							break;
						}
						// An action whose Precheck fails is skipped, yet its entry is still marked
						// fired, so it is not retried.
						if (action.Precheck(teacherAvatar)) {
							if (action is TeacherLectureExecutable) {
								RunningEntry = entry;
							}
							if (OnActionFireRequest != null)
								OnActionFireRequest(action);
						}
					}
					if (everyActionCanFire)
						entry.TriggerMediatorSet.Fired = true;
				}
			}

			// Missions whose triggers pass in the same call are all pushed, and the last one
			// pushed becomes the active mission.
			foreach (KeyValuePair<TriggerMediatorSet, MissionMediator> pair in _missionMediatorListeners) {
				if (!pair.Key.Fired && pair.Key.Check()) {
					pair.Key.Fired = true;
					_missionsMediators.Push(pair.Value);
					if (OnMissionFireRequest != null)
						OnMissionFireRequest(pair.Value);
				}
			}

			if (_missionsMediators.Count > 0) {
				MissionState missionState = _missionsMediators.Peek().Update(KarmaTime.DeltaTime);
				if (missionState == MissionState.Failed) {
					if (OnMissionComplete != null)
						OnMissionComplete(_missionsMediators);
				}
			}
		}

		public void OnActionCompleted(ActionCompletedArgs ev) {
			// Only completion of the running entry's executable frees the lecture slot; other
			// completions leave it set.
			if (RunningEntry != null && RunningEntry.Executable == ev.ExecutableAction) {
				RunningEntry = null;
			}
			if (_missionsMediators.Count > 0) {
				MissionMediator missionMediator = _missionsMediators.Peek();
				MissionState missionState = missionMediator.OnActionCompleted(ev.ExecutableAction);
				if (missionState == MissionState.Failed || missionState == MissionState.Succesful) {
					if (OnMissionComplete != null)
						OnMissionComplete(_missionsMediators);
				}
			}
		}

		/// <summary>
		/// Packs the pending lectures back to back after the last fired one. Example: last fired
		/// lecture at 100 lasting 30 ends at 130; if the time is now 150, pending lectures of 20
		/// and 10 seconds are rescheduled to 150 and 170. Nothing changes if no lecture has fired
		/// yet or none is pending.
		/// </summary>
		public void Recalculate() {
			float recalculateFrom;
			var lastFiredLecture = _listeners
				.Where(x => x.Executable is TeacherLectureExecutable && x.TriggerMediatorSet.Fired)
				.OrderBy(x => x.TriggerMediatorSet.TrigMedis[0].Time).LastOrDefault();
			if (lastFiredLecture == null)
				return;
			else
				recalculateFrom = lastFiredLecture.TriggerMediatorSet.TrigMedis[0].Time + lastFiredLecture.Executable.Action.Duration; 
            
			List<FlowEntry> flowEntries = _listeners
				.Where(x => x.Executable is TeacherLectureExecutable && !x.TriggerMediatorSet.Fired)
				.OrderBy(x => x.TriggerMediatorSet.TrigMedis[0].Time).ToList();
			if (!flowEntries.Any())
				return;
			// Starting no earlier than the current time keeps rescheduled lectures from landing in
			// the past.
			float time = Mathf.Max(recalculateFrom, KarmaTime.Time);
			foreach (FlowEntry entry in flowEntries) {
				entry.TriggerMediatorSet.TrigMedis[0].Time = time;
				time += entry.Executable.Action.Duration;
			}
		}
	}
}
