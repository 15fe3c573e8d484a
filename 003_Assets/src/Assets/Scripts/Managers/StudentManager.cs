/*
 * Builds the action buttons shown in the student panels and turns a selected button or an applied
 * item into an executable action registered with the event manager. The constructor reads shared
 * game state once: the teacher avatar, the student avatars and the enabled teacher deal types.
 * ShowStudentControllerWindow offers the student's own misbehaviours aimed at the nearest other
 * student, throttled by a timer that Update advances. ShowStudent offers the teacher's deals aimed
 * at the student's current misbehaviour. Both methods clear and refill one shared button list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.Scripts.Actions;
using Assets.Scripts.UI;
using Assets.Scripts.Avatars;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Reflection;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Managers
{
    public class StudentManager: IStudentManager
    {
        /// <summary>
        /// Starts above the cooldown, so the first controller-window selection goes through; a
        /// selection resets it to 0.
        /// </summary>
        private float _specMisbehavTimer = 10.000f;
        /// <summary>
        /// With a cooldown of 0, a selection blocks further ones only until Update adds a positive
        /// DeltaTime.
        /// </summary>
        private const float SpecMisbehavCooldown = 0f;
        private readonly List<ActionButton> _actionButtonList = new List<ActionButton>();
        private readonly UnityGameState _state;
        private readonly IEventManager _eventManager;
        private readonly TeacherAvatar _teacherAvatar;
        private readonly List<StudentAvatar> _studentAvatars;
        private readonly IActionFactory _actionFactory;
        /// <summary>
        /// Holds the teacher action types with owner 't', behaviour type "deal" or "WrongDeal" and
        /// enabled, filled once in the constructor; ShowStudent offers one button for each entry.
        /// </summary>
        private readonly Type[] _misbehaviourDeals;
        private const string TeacherSendToOfficeActionName = "ScenarioManagerLibrary.LectureFlowNamespace.TeacherSendToOffice";
        private const string TeacherSendToCounsellorActionName = "ScenarioManagerLibrary.LectureFlowNamespace.TeacherSendToCounsellor";
        

        public StudentManager()
        {
            _state = InterLevelData.UnityGameState;
            var assembly = Assembly.GetAssembly(typeof(TeacherAction));
            // Reasoner names are resolved as full type names inside the assembly that holds
            // TeacherAction, so each entry must match such a type exactly.
            _misbehaviourDeals = AiManager.SimpleReasonerData.ActionList
                .Where(act => act.Owner == 't' && (act.BehaviorType == "deal" || act.BehaviorType == "WrongDeal") && act.Enabled)
                .Select(act => assembly.GetType(act.Name)).ToArray();
            var avatarManager = _state.TeacherAvatar;
            var npcAvatars = _state.NpcAvatars;
            _actionFactory = KarmaManagers.ActionFactory;
            _eventManager = KarmaManagers.EventManager;
            _teacherAvatar = avatarManager;
            // Only NPCs that are StudentAvatar are kept; they are the candidates for
            // FindNearestAvailableStudent.
            _studentAvatars = npcAvatars.Values.OfType<StudentAvatar>().ToList();            
        }

        public void ShowStudentControllerWindow(StudentAvatar studentAvatar, bool canInteract)
        {
            _actionButtonList.Clear();
            var actions = AiManager.SimpleReasonerData.ActionDictionary;
            // Keeps student misbehaviours whose runtime type has an enabled entry in the
            // reasoner's action dictionary; ContainsKey runs first, so the indexer never sees a
            // missing key.
            var misbehavList = _actionFactory.Actions.Where(x => (x is StudentAction && x.IsMisbehaviour) && actions.ContainsKey(x.GetType()) && actions[x.GetType()].Enabled).ToList();
            foreach (var action in misbehavList)
            {
                // The executable is built once, when the window opens, with this student as actor
                // and the nearest other student as target, so later avatar movement does not
                // change the target.
                var ea =
                    _actionFactory.CreateAction(action,
                        studentAvatar,
                        FindNearestAvailableStudent(studentAvatar));
                _actionButtonList.Add(new ActionButton()
                {
                    OnSelected = () =>
                    {
                        if (_specMisbehavTimer > SpecMisbehavCooldown)
                        {
                            _eventManager.Register(null, ea, false);
                            _specMisbehavTimer = 0f;
                        }
                    },
                    Action = ea.Action,
                    Name = Localizer.Instance.GetString(action.StringId),
                    Check = () => canInteract && ea.Precheck(_teacherAvatar)
                });
            }

            _eventManager.ShowStudent(studentAvatar, _actionButtonList, PanelTypes.StudentManager);
        }

        /// <summary>
        /// Scans every student except the given avatar and returns the closest. The -1 sentinel
        /// means no candidate yet, so the first one is taken, and later ones only when strictly
        /// closer: with distances 3, 2, 2 the second student wins. With no other student it returns
        /// null.
        /// </summary>
        private Avatar FindNearestAvailableStudent(Avatar avatar)
        {
            var currentDistance = -1.0f;
            Avatar nearestAvatar = null;
            
            foreach (var studentAvatar in _studentAvatars)
            {
                if(studentAvatar == avatar) continue;

                var distance = UnityEngine.Vector3.Distance(studentAvatar.transform.position, avatar.transform.position);
                if (UnityEngine.Mathf.Abs(-1.0f - currentDistance) < 0.001f || currentDistance > distance)
                {
                    nearestAvatar = studentAvatar;
                    currentDistance = distance;
                }
            }

            return nearestAvatar;
        }

        public void ShowStudent(StudentAvatar studentAvatar)
        {
            // List.Find returns the first current misbehaviour, or null when the student has none;
            // every deal button is aimed at it.
            var misbehav = studentAvatar.CurrentActions.Find(x => x.Action.IsMisbehaviour);
            _actionButtonList.Clear();
            foreach (var action in _misbehaviourDeals)
            {
                // Type.ToString gives the full type name, which is the form both constants hold.
                if (_state.Scenario.ScoreDisabled && action.ToString().Equals(TeacherSendToOfficeActionName)) //do not send to office if score is disabled
                    continue;

                if (_state.Scenario.ScoreDisabled && action.ToString().Equals(TeacherSendToCounsellorActionName)) //do not send to councellor if score is disabled
                    continue;

                var ea = _actionFactory.CreateAction(action, _teacherAvatar, studentAvatar);
                ea.TargetExecutableAction = misbehav;
                _actionButtonList.Add(new ActionButton()
                {
                    OnSelected = () => { _eventManager.Register(null, ea, false); },
                    Action = ea.Action,
                    Name = Localizer.Instance.GetString(ea.Action.StringId),
                    Check = () => true
                });
            }

            // Buttons are passed on sorted by localized name, and Check always passes, so every
            // listed deal can be selected.
            _eventManager.ShowStudent(studentAvatar, _actionButtonList.OrderBy(x => x.Name).ToList(), PanelTypes.Student);
        }

        /// <summary>
        /// Unlike the ShowStudent buttons, this one repeats the teacher precheck at selection time,
        /// so a state change between display and click blocks the registration.
        /// </summary>
        private ActionButton CreateActionButton(Actions.ExecutableAction exec)
        {
            return new ActionButton()
            {
                Action = exec.Action,
                Name = Localizer.Instance.GetString(exec.Action.StringId),
                Check = () => exec.Precheck(_teacherAvatar),
                OnSelected = () =>
                {
                    if (exec.Precheck(_teacherAvatar))
                        _eventManager.Register(null, exec, false);
                }
            };
        }

        public void ApplyItem(Item item, StudentAvatar studentAvatar)
        {
            // The item's action type is created with the teacher as actor and the student as
            // target; the first current misbehaviour, if any, becomes its target executable, and
            // registration happens only if the precheck passes.
            var ea = _actionFactory.CreateAction(item.Action.GetType(), _teacherAvatar, studentAvatar);
            var misbehav = studentAvatar.CurrentActions.Find(x => x.Action.IsMisbehaviour);
            if (misbehav != null)
            {
                ea.TargetExecutableAction = misbehav;
            }

            if (ea.Precheck(_teacherAvatar))
                _eventManager.Register(null, ea, false);
        }

        public void Update()
        {
            // Adds KarmaTime.DeltaTime to the controller-window timer, which lifts the block a
            // selection leaves behind.
            _specMisbehavTimer += KarmaTime.DeltaTime;
        }
    }
}
