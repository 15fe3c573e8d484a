/*
 * Turns keyboard and mouse events into teacher-avatar behaviour: walking, camera look, student
 * interaction, board opening, click-to-move and chat. The public constructor wires every handler
 * to a freshly built KeyboardManager and MouseManager, which are also stored in the shared
 * KarmaManagers slots, and starts a coroutine that drives student tooltips. Update must be called
 * each frame so those managers can poll input and raise their events. Most handlers turn input
 * into actions from the action factory and register them with the event manager; others talk to
 * the interface or student manager directly.
 */
using System;
using System.Collections;
using System.Linq;
using Assets.Scripts.Actions;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public class InputManager : IInputManager
    {
        #region Fields

        /// <summary>
        /// The protected constructor sets only the avatar, interface and keyboard managers and a
        /// fixed speed of 1.5, and subscribes only to axis updates; the student, event, action,
        /// mouse and config fields stay at their defaults.
        /// </summary>
        private readonly IStudentManager _studentManager;
        protected readonly IInterfaceManager InterfaceManager;
        protected readonly TeacherAvatar TeacherAvatar;
        private readonly IEventManager _eventManager;
        private readonly IActionFactory _actionFactory;
        protected readonly IKeyboardManager KeyboardManager;
        private readonly IMouseManager _mouseManager;
        private readonly ApplicationConfig _appConfig;
        /// <summary>
        /// Last normalized input direction, kept between calls so OnAxisUpdate can detect the
        /// moment movement starts.
        /// </summary>
        protected Vector2 AxisMovement;
        protected readonly CharacterController TeacherCharacterController;
        protected readonly float MoveSpeed;
        private readonly bool _isChatEnabled;
        /// <summary>
        /// Set from the interface's answer to Enter; while true, axis input neither moves the
        /// avatar nor leaves zoom.
        /// </summary>
        protected bool _isChatOpen;

        #endregion

        protected InputManager(TeacherAvatar tAvatar)
        {
            TeacherAvatar = tAvatar;
            InterfaceManager = KarmaManagers.InterfaceManager;
            // Assigns the field and the global KarmaManagers slot together, so other code reading
            // KarmaManagers gets this same instance.
            KeyboardManager = KarmaManagers.KeyboardManager = new KeyboardManager(tAvatar);
            KeyboardManager.OnAxisUpdate += OnAxisUpdate;
            TeacherCharacterController = TeacherAvatar.GetComponent<CharacterController>();
            MoveSpeed = 1.5f;
        }

        public InputManager(
            TeacherAvatar teacherAvatar,
            bool scoreDisabled)
        {
            _studentManager = KarmaManagers.StudentManager;
            InterfaceManager = KarmaManagers.InterfaceManager;
            TeacherAvatar = teacherAvatar;
            _eventManager = KarmaManagers.EventManager;
            _actionFactory = KarmaManagers.ActionFactory;
            _appConfig = InterLevelData.AppConfig;
            MoveSpeed = _appConfig.GameConfig.TeacherMoveSpeed;

            // Chat is available only when scoring is not disabled.
            _isChatEnabled = !scoreDisabled;
            KeyboardManager = KarmaManagers.KeyboardManager = new KeyboardManager(TeacherAvatar);
            KeyboardManager.OnAxisUpdate += OnAxisUpdate;
            KeyboardManager.OnPressedEnter += OnPressedEnter;
            KeyboardManager.OnStopTeacherAvatar += OnStopTeacherAvatar;

            _mouseManager = KarmaManagers.MouseManager = new MouseManager(TeacherAvatar);
            _mouseManager.OnStopTeacherAvatar += OnStopTeacherAvatar;
            _mouseManager.OnAxisUpdate += OnAxisUpdate;
            _mouseManager.OnRotateTeacher += UpdateTeacherLookFromTrackball;
            _mouseManager.OnClickStudent += OnClickStudent;
            _mouseManager.OnUnfocusCam += OnUnfocusCam;
            _mouseManager.OnOpenSmartBoard += OnOpenSmartBoard;
            _mouseManager.OnOpenBlackBoard += OnOpenBlackBoard;
            _mouseManager.OnClickFloor += OnClickedFloor;
            _mouseManager.OnClickEmpty += OnClickedEmpty;
            _mouseManager.OnEstablishEyeContact += OnEstablishEyeContact;

            TeacherCharacterController = TeacherAvatar.GetComponent<CharacterController>();

            // The coroutine loops forever and is never stopped here.
            CoroutineStarter.StartCoroutine(ShowStudentBarCoroutine());
        }

        public bool CanInteract { get; set; }

        private void OnPressedEnter()
        {
            if (!_isChatEnabled)
                return;
            // Enter is ignored unless the network is connected and a Photon room exists.
            if (!KarmaNetwork.IsConnected || PhotonNetwork.room == null)
                return;
            _isChatOpen = InterfaceManager.OnPressedEnter();
        }

        private void OnStopTeacherAvatar()
        {
            StopTeacherAvatar();
        }

        protected virtual void OnAxisUpdate(float moveX, float moveY)
        {
            // Axis input above 0.1 in total while zoomed on a student, with chat closed, leaves
            // the zoom and closes windows under the Walk rules; for example 0.05 + 0.04 = 0.09
            // does nothing.
            if (Mathf.Abs(moveX) + Mathf.Abs(moveY) > 0.1f && TeacherAvatar.ZoomTransform && !_isChatOpen)
            {
                OnClickEmpty();
                InterfaceManager.CloseAllWindows(RuleSet.Walk);
            }

            if (KarmaTime.IsPaused || !TeacherAvatar.IsEnabled || _isChatOpen || TeacherAvatar.ZoomTransform)
                return;

            // An idle-to-moving transition (previous squared length below 0.01, new above) fails
            // any running move action, so manual input takes over from click-to-move.
            var lastAxisMovement = AxisMovement;
            AxisMovement = new Vector2(moveX, moveY).normalized;
            if (Mathf.Abs(lastAxisMovement.sqrMagnitude) < 0.01f && Mathf.Abs(AxisMovement.sqrMagnitude) > 0.01f)
                StopTeacherAvatar();
            // Moves along the avatar's own forward and right axes; with y = 1, speed 1.5 and a
            // 0.02 s frame this is 0.03 units forward.
            var deltaMovementVert = TeacherAvatar.transform.forward * AxisMovement.y * MoveSpeed * KarmaTime.DeltaTime;
            var deltaMovementHorz = TeacherAvatar.transform.right * AxisMovement.x * MoveSpeed * KarmaTime.DeltaTime;

            TeacherCharacterController.Move(deltaMovementVert);
            TeacherCharacterController.Move(deltaMovementHorz);
            TeacherAvatar.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().Velocity = deltaMovementHorz + deltaMovementVert;

            if ((deltaMovementHorz + deltaMovementVert).sqrMagnitude > 0)
            {
                var normalizedTotal = (deltaMovementHorz + deltaMovementVert).normalized;
                var normalizedForward = TeacherAvatar.transform.forward;

                // The angle between motion and facing (0 to 180) is bucketed by 45 degrees: 0–44
                // and 45–89 give 0 (forward), 135 and above give 1 (backwards), and 90–134 pick
                // left or right by the sign of the cross product; for example 100 degrees with a
                // positive cross y gives 2.
                var angle = Vector3.Angle(normalizedTotal, normalizedForward);
                int dir;
                if ((int)angle / 45 == 0)
                    dir = 0;
                else if ((int)angle / 45 >= 3)
                    dir = 1; // Backwards
                else if ((int)angle / 45 == 2)
                    dir = Vector3.Cross(normalizedTotal, normalizedForward).y > 0 ? 2 : 3; // 2 => Left and 3 => Right
                else
                    dir = 0;
                TeacherAvatar.Animator.SetInteger("WalkState", dir);
            }
            else
            {
                // WalkState -1 means no motion this call.
                TeacherAvatar.Animator.SetInteger("WalkState", -1);
            }
        }

        private void StopTeacherAvatar()
        {
            // Fails every MoveExecutable the avatar is running, whatever its destination.
            foreach (var move in TeacherAvatar.CurrentActions.Where(c => c is MoveExecutable))
                move.Stop(ActionState.Failed);
        }

        public virtual void Update()
        {
            KeyboardManager.Update();
            _mouseManager.Update(_eventManager);
        }

        /// <summary>
        /// Yaws the body around world up and pitches only the camera child, at 40 degrees per
        /// second per unit of input, then clamps the pitch to the range -20 to 40.
        /// </summary>
        private void UpdateTeacherLookFromTrackball(float vertRotate, float horzRotate)
        {
            TeacherAvatar.transform.Rotate(Vector3.up, vertRotate * KarmaTime.DeltaTime * 40, Space.World);
            TeacherAvatar.CameraChild.transform.Rotate(Vector3.left, horzRotate * KarmaTime.DeltaTime * 40, Space.Self);
            var rotation = TeacherAvatar.CameraChild.transform.localRotation;
            rotation = rotation.ClampRotationAroundXAxis(-20, 40);
            TeacherAvatar.CameraChild.transform.localRotation = rotation;
            // Rotating the camera closes windows under the CameraRotate rules, passing the
            // interface's enabled state along.
            InterfaceManager.CloseAllWindows(RuleSet.CameraRotate, InterfaceManager.IsEnabled);
        }

        /// <summary>
        /// Students who are moving are ignored. With no equipped item, Shift opens the controller
        /// window, Alt opens the log, and a plain click zooms in only when the student is
        /// immediately beside the teacher. With an item equipped, the item is applied whatever the
        /// modifier.
        /// </summary>
        private void OnClickStudent(StudentAvatar clickedStudent, KeyCode modifier)
        {
            if (clickedStudent.IsMoving)
                return;
            if (TeacherAvatar.EquippedItem == null)
            {
                InterfaceManager.IsEnabled = true;
                if (modifier == KeyCode.LeftShift)
                {
                    _studentManager.ShowStudentControllerWindow(clickedStudent, true);
                }
                else if (modifier == KeyCode.LeftAlt)
                {
                    InterfaceManager.ShowStudentLog(clickedStudent);
                }
                else if (clickedStudent.IsInVolume(Placement.ImmediatelyBeside))
                {
                    var teacherFocus = _actionFactory.CreateAction(typeof(TeacherFocus), TeacherAvatar, clickedStudent);
                    _eventManager.Register(null, teacherFocus);
                    _studentManager.ShowStudent(clickedStudent);
                    if (TeacherAvatar.IsMoving)
                        StopTeacherAvatar();
                    PlayButtonSound.PlaySound1Static();
                    TeacherAvatar.FocusZoomAt(clickedStudent.TeacherFocus);
                }
            }
            else
                _studentManager.ApplyItem(TeacherAvatar.EquippedItem, clickedStudent);
        }

        /// <summary>
        /// Both board handlers register the same OpenBoard action with no target, differing only in
        /// the board type they set.
        /// </summary>
        private void OnOpenSmartBoard()
        {
            var openBoard = _actionFactory.CreateAction(typeof(OpenBoard), TeacherAvatar, null);
            ((OpenBoard) openBoard.Action).BoardType = BoardType.SmartBoard;
            _eventManager.Register(null, openBoard);
        }

        private void OnOpenBlackBoard()
        {
            var openBoard = _actionFactory.CreateAction(typeof(OpenBoard), TeacherAvatar, null);
            ((OpenBoard) openBoard.Action).BoardType = BoardType.BlackBoard;
            _eventManager.Register(null, openBoard);
        }

        private void OnClickedEmpty()
        {
            // Unfocuses only when zoomed, then closes windows under the ClickStudent rules.
            if (TeacherAvatar.ZoomTransform)
                OnUnfocusCam();
            InterfaceManager.CloseAllWindows(RuleSet.ClickStudent);
        }

        private void OnClickedFloor(Vector3 hitPoint)
        {
            // Floor clicks do nothing unless click-to-move is enabled in the game config.
            if (!_appConfig.GameConfig.ClickToMoveEnabled)
                return;

            if (TeacherAvatar.IsMoving)
                StopTeacherAvatar();

            // The Move action gets only a waypoint name, so a temporary object with a random
            // suffix is placed at the hit point. Unity defers Destroy to the end of the frame, so
            // the object still exists for the rest of this frame.
            var destination = new GameObject("destination_" + UnityEngine.Random.value*1000) {transform = {position = hitPoint}};
            var move = _actionFactory.CreateAction(typeof(Move), TeacherAvatar, null);
            ((Move) move.Action).Waypoint = destination.name;
            _eventManager.Register(null, move);
            UnityEngine.Object.Destroy(destination);
            InterfaceManager.CloseAllWindows(RuleSet.Walk);
        }

        /// <summary>
        /// The timer resets only when the highlight changes to none; moving straight from one
        /// student to another keeps it running. Once it passes 0.5 s the tooltip is shown for the
        /// current highlight and the timer restarts, so it repeats about every half second.
        /// </summary>
        private IEnumerator ShowStudentBarCoroutine()
        {
            StudentAvatar avatarToWait = null;
            float timer = 0;
            while (true)
            {
                if ( avatarToWait != _mouseManager.HighlightedStudent)
                {
                    if (_mouseManager.HighlightedStudent == null)
                        timer = 0;
                    avatarToWait = _mouseManager.HighlightedStudent;
                }
                if (timer > .5f)
                {
                    InterfaceManager.ShowStudentTooltip(true, _mouseManager.HighlightedStudent);
                    timer = 0;
                }
                timer += KarmaTime.DeltaTime;
                yield return null;
            }
        }

        private void OnEstablishEyeContact(StudentAvatar studentAvatar)
        {
            var teacherLookAt = _actionFactory.CreateAction(typeof(TeacherLookAtStudent), TeacherAvatar, studentAvatar);
            // List.Find returns null when the student has no misbehaviour action, leaving the
            // target unset.
            teacherLookAt.TargetExecutableAction = studentAvatar.CurrentActions.Find(x => x.Action.IsMisbehaviour);
            _eventManager.Register(null, teacherLookAt);
        }

        /// <summary>
        /// Unlike OnClickedEmpty, always unfocuses and uses the ClickEmpty rules.
        /// </summary>
        private void OnClickEmpty()
        {
            InterfaceManager.CloseAllWindows(RuleSet.ClickEmpty);
            OnUnfocusCam();
        }

        /// <summary>
        /// Clearing the zoom target and closing the student panel together ends a student focus.
        /// </summary>
        private void OnUnfocusCam()
        {
            TeacherAvatar.FocusZoomAt(null);
            InterfaceManager.CloseWindow(PanelTypes.Student);
        }
    }
}
