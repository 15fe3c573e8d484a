/*
 * Drives one classroom student avatar. Init binds the scenario Student, the AI settings and the
 * personal environment and seats the avatar at its chair; after that, the owner's update loop runs
 * the eye-contact state machine and a misbehaviour timer. The action start and finish callbacks
 * pick the localized action name shown for the student and report finished student actions back to
 * the Student model. Mind updates computed on the owner are pushed to other clients as snapshots
 * over Photon RPCs, while a coroutine eases the displayed stats toward the model one unit per
 * second. Tablet, object, visibility and icon changes go out as buffered RPCs when networked and
 * are applied directly when offline.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using Assets.Scripts.Avatars;
using DG.Tweening;
using JetBrains.Annotations;
using ScenarioManagerLibrary.AISettingsNamespace;
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.VisualsNamespace;
using UnityEngine;
using StudentAction = ScenarioManagerLibrary.LectureFlowNamespace.StudentAction;

namespace Assets.Scripts
{
    public class StudentAvatar : NpcAvatar
    {
        #region Overlay Variables

        public GameObject ExecutableIconHolder;
        /// <summary>
        /// Instantiated under ExecutableIconHolder in Awake and kept hidden until
        /// DoSetExecutableIcon shows it.
        /// </summary>
        private StudentMisbehaviourIcon ExecutableIcon;

        #endregion

        /// <summary>
        /// UpdateEyeContact drives this cycle. Ready moves to Charge once the student is visible.
        /// Charge moves to Excite after two seconds of continued visibility, or back to Ready if
        /// visibility is lost. Excite moves to Cooldown after one second. Cooldown returns to Ready
        /// near the end of the TeacherLookAtStudent cooldown. None stays where it is.
        /// </summary>
        public enum EyeContactStateType
        {
            None,
            Ready,
            Charge,
            Excite,
            Cooldown,
        }

        public enum WalkToStudentState
        {
            None,
            Ready,
            Excite,
            Cooldown,
        }

        #region General Variables

        private Student _student;

        public Student Student
        {
            get => _student;
            set
            {
                _student = value;
                // Assigning a student starts the once-per-second UpdateVisibleStats loop, which
                // keeps reading _student from then on.
                StartCoroutine(UpdateVisibleStats());
            }
        }

        #endregion

        #region Combo Variables

        /// <summary>
        /// True while any current action is a move, stand or sit executable.
        /// </summary>
        public bool IsMoving => CurrentActions.Any(c => c is MoveExecutable || c is StandExecutable || c is SitExecutable);

        public string ActiveObject => PersonalEnvironment.ActiveObject;

        #endregion

        #region Eye Contact Variables

        [SerializeField] private EyeContactStateType _eyeContactState = EyeContactStateType.Ready;
        /// <summary>
        /// KarmaTime.Time at which the last Excite phase ended; the Cooldown case measures its
        /// progress from this value.
        /// </summary>
        private float _lastEyeContactTime;

        /// <summary>
        /// Stops a second charge coroutine from starting while one is still running;
        /// _isEyeContactExcited does the same for the excite coroutine.
        /// </summary>
        private bool _isEyeContactCharging;

        private bool _isEyeContactExcited;
        /// <summary>
        /// Set through IsEyeContactVisible, which also switches the outline shader on or off.
        /// </summary>
        private bool _isEyeContactVisible;

        #endregion

        #region 

        private StudentAnimController _animController;

        #endregion

        private StudentHighlighter _studentHighlighter;

        #region UI

        private SpriteRenderer _ignoreText;

        #endregion

        #region Misbehav

        /// <summary>
        /// Seconds accumulated toward _nextMisbehav; the count pauses while a misbehaviour is
        /// running.
        /// </summary>
        private float _misbehavFireTimer;
        private float _nextMisbehav;

        /// <summary>
        /// OwnerUpdate sets this to true when the timer passes _nextMisbehav; within this class it
        /// is set back to false only in OwnerStart.
        /// </summary>
        public bool CanMisbehav { get; set; }
        /// <summary>
        /// These bounds feed the integer Random.Range in OwnerStart and OwnerUpdate, which excludes
        /// the upper bound, so 10 and 20 yield 10 to 19 seconds. They must be set before OwnerStart
        /// runs.
        /// </summary>
        public int MisbehavLimitLower { get; set; }
        public int MisbehavLimitUpper { get; set; }

        #endregion
        public AISettings AiSettings { get; set; }
        public PersonalEnvironment PersonalEnvironment { get; set; }
        public Transform TeacherFocus { get; set; }

        public event OnStudentForceUnfocusHandler OnStudentForceUnfocus;

        public SitStandState SitStandState { get; set; }

        public bool Highlighted
        {
            set { _studentHighlighter.Highlighted = value; }
        }

        public string DisplayedActionName { get; set; }

        /// <summary>
        /// Becomes true when an Excite phase begins; nothing in this class sets it back to false.
        /// </summary>
        public bool CanFireLookAtAction { get; set; }

        #region Color Overlay Utility

        /// <summary>
        /// AddParamsLog fills this list and GetParamsLog formats it; entries are only ever added.
        /// </summary>
        private readonly List<ParamsLog> _paramsLog = new List<ParamsLog>();

        #endregion

        #region Unity Game API

        protected override void Awake()
        {
            base.Awake();

            // The first SkinnedMeshRenderer among the children gets the outline shader while
            // highlighted and the vertex-lit shader otherwise.
            _studentHighlighter = new StudentHighlighter(GetComponentInChildren<SkinnedMeshRenderer>(), Shader.Find("Toon/Basic Outline"), Shader.Find("Mobile/VertexLit (Only Directional Lights)"));
            SitStandState = SitStandState.Sitting;

            SpriteRenderer[] rends = GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer rend in rends)
            {
                // If several children match the prefix, the last one found is kept; the text
                // starts transparent until IgnoreHighlightCoroutine makes it visible and fades it
                // out.
                if (rend.gameObject.name.StartsWith("IgnoreText"))
                {
                    _ignoreText = rend;
                    _ignoreText.color = new Color(255, 255, 255, 0);
                }
            }

            _animController = GetComponent<StudentAnimController>();
            EyeContactIndicator = transform.Find("EyeContactIndicator");

            // With worldPositionStays false, the icon takes its position relative to the holder;
            // it stays inactive until an icon is shown.
            ExecutableIcon = Instantiate(KarmaResources.Load<StudentMisbehaviourIcon>(ResourceType.StudentMisbehaviourIcon), ExecutableIconHolder.transform, false);
            ExecutableIcon.gameObject.SetActive(false);

            DealingCooldowns = new Dictionary<Type, float>();
            // Seeds the displayed stats at 50 each, so UpdateVisibleStats takes its
            // one-unit-per-tick path from the first tick instead of copying the first non-empty
            // snapshot.
            VisibleStats = new VisibleStats(50, 50, 50);
        }

        /// <summary>
        /// OwnerStart reads Student.FullName, and the chair placement below reads
        /// PersonalEnvironment, so both must be supplied here first.
        /// </summary>
        public void Init(StudentAvatarParameters sap)
        {
            // Setting Student first also starts the visible-stats loop; the student's visual is
            // then resolved from its VisualName.
            Student = sap.Student;
            Student.Visual = InterLevelData.UnityGameState.Visuals.GetVisual<StudentVisual>(Student.VisualName);
            AiSettings = sap.AiSettings;
            PersonalEnvironment = sap.PersonalEnvironment;

            transform.position = PersonalEnvironment.ChairSitSlot.position;
            transform.rotation = PersonalEnvironment.ChairSitSlot.rotation;

            // The search includes this transform itself; the result is null when no transform is
            // named TeacherFocus.
            TeacherFocus = transform.GetComponentsInChildren<Transform>().FirstOrDefault(x => x.name == "TeacherFocus");
        }

        protected override void OwnerStart()
        {
            base.OwnerStart();
            name = Student.FullName;

            CanMisbehav = false;
            // The first misbehaviour window is drawn here; with limits of 10 and 20, a value such
            // as 14 means 14 seconds without misbehaving before CanMisbehav turns true.
            _nextMisbehav = UnityEngine.Random.Range(MisbehavLimitLower, MisbehavLimitUpper);
            _misbehavFireTimer = 0f;
            // Starts the Init state on animator layer 1 at a random normalized time between 0 and
            // 1, which offsets each student's cycle on that layer.
            Animator.Play("Init", 1, UnityEngine.Random.value);
        }

        protected override void OwnerUpdate()
        {
            base.OwnerUpdate();
            // Animation speed follows the game clock's scale; when paused it drops to 0.0001
            // rather than zero, which almost freezes animation.
            Animator.speed = KarmaTime.IsPaused ? 0.0001f : KarmaTime.TimeScale;

            UpdateEyeContact();

            // Time only accrues while no current action is a misbehaviour, so a long misbehaviour
            // pushes the next window back instead of overlapping it.
            if (!CurrentActions.Exists(x => x.Action.IsMisbehaviour))
            {
                _misbehavFireTimer += KarmaTime.DeltaTime;
            }

            // On expiry a new target is drawn and the timer restarts from zero, so windows repeat
            // at a random interval each time.
            if (_misbehavFireTimer > _nextMisbehav)
            {
                _nextMisbehav = UnityEngine.Random.Range(MisbehavLimitLower, MisbehavLimitUpper);
                _misbehavFireTimer = 0f;
                CanMisbehav = true;
            }

        }

        protected override void DisownerUpdate()
        {
            base.DisownerUpdate();
            // Non-owners apply the same animation speed rule but run no eye contact or
            // misbehaviour timing.
            Animator.speed = KarmaTime.IsPaused ? 0.0001f : KarmaTime.TimeScale;
        }

        #endregion

        #region Eye Contact Methods

        public EyeContactStateType EyeContactState => _eyeContactState;

        public VisibleStats VisibleStats { get; set; }

        public bool IsEyeContactVisible
        {
            get => _isEyeContactVisible;
            set
            {
                Highlighted = value;
                _isEyeContactVisible = value;
            }
        }

        public Transform EyeContactIndicator { get; private set; }
        public Dictionary<Type, float> DealingCooldowns { get; set; }

        /// <summary>
        /// Called once per owner update. The coroutines advance the Charge and Excite states, so
        /// those cases only start a coroutine when none is running.
        /// </summary>
        private void UpdateEyeContact()
        {
            switch (EyeContactState)
            {
                case EyeContactStateType.None:
                    break;
                case EyeContactStateType.Ready:
                    if (_isEyeContactVisible)
                    {
                        _eyeContactState = EyeContactStateType.Charge;
                    }
                    break;
                case EyeContactStateType.Charge:

                    if (!_isEyeContactCharging)
                    {
                        StartCoroutine(EyeContactChargeCoroutine());
                    }

                    break;
                case EyeContactStateType.Excite:
                    if (!_isEyeContactExcited)
                    {
                        StartCoroutine(EyeContactExciteCoroutine());
                    }
                    break;
                case EyeContactStateType.Cooldown:
                    // With no TeacherLookAtStudent entry, the duration is 0, so any positive
                    // elapsed time gives an infinite percent and the state goes straight back to
                    // Ready.
                    float duration = DealingCooldowns.ContainsKey(typeof(TeacherLookAtStudent))
                        ? DealingCooldowns[typeof(TeacherLookAtStudent)]
                        : 0f;
                    // Example: a 10-second cooldown, 5 seconds after Excite ended, gives 0.5 and
                    // draws the outline at half width; past 9.5 seconds the state returns to
                    // Ready.
                    float percent = (KarmaTime.Time - _lastEyeContactTime) / duration;

                    if (_isEyeContactVisible)
                    {
                        _studentHighlighter.ThicknessPercent = percent;
                    }

                    if (percent > 0.95f)
                    {
                        _eyeContactState = EyeContactStateType.Ready;
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private IEnumerator EyeContactChargeCoroutine()
        {
            _isEyeContactCharging = true;

            float chargeStartTime = KarmaTime.Time;
            // The loop counts scaled delta time up to two seconds, while the thickness uses
            // elapsed KarmaTime.Time, so at one second the outline sits at half of its full width.
            // Losing visibility ends the loop early.
            for (float t = 0f; t < 2f && _isEyeContactVisible; t += KarmaTime.DeltaTime)
            {
                _studentHighlighter.ThicknessPercent = (KarmaTime.Time - chargeStartTime) / 2f;
                yield return null;
            }

            _isEyeContactCharging = false;
            _eyeContactState = _isEyeContactVisible ? EyeContactStateType.Excite : EyeContactStateType.Ready;
        }

        private IEnumerator EyeContactExciteCoroutine()
        {
            // Becomes true at the start of the one-second green phase and stays true after it
            // ends.
            CanFireLookAtAction = true;

            _studentHighlighter.SetExcitedColor();
            _isEyeContactExcited = true;
            // Holds for one second of KarmaTime and does not end early when visibility is lost.
            for (float t = 0f; t < 1f; t += KarmaTime.DeltaTime)
            {
                yield return null;
            }
            _isEyeContactExcited = false;

            // Cooldown progress is measured from the end of the excite hold, not from when the
            // look began.
            _lastEyeContactTime = KarmaTime.Time;

            _studentHighlighter.SetStandartColor();
            _eyeContactState = EyeContactStateType.Cooldown;
        }

        #endregion

        #region WalkToStudent UI Methods

        public void WalkHighlightEnd() { }

        #endregion


        #region IgnoreText

        private IEnumerator _ignoreHighlightCoroutine;

        /// <summary>
        /// Stops a fade that is already running, so that only one coroutine writes the alpha at a
        /// time.
        /// </summary>
        public void IgnoreHighlight()
        {
            if (_ignoreHighlightCoroutine != null)
            {
                StopCoroutine(_ignoreHighlightCoroutine);
            }
            _ignoreHighlightCoroutine = IgnoreHighlightCoroutine();
            StartCoroutine(_ignoreHighlightCoroutine);
        }

        private IEnumerator IgnoreHighlightCoroutine()
        {
            _ignoreText.color = new Color(255, 255, 255, 1);

            // Alpha falls by 0.02 every 0.06-second WaitForSeconds, so the fade from 1 to about 0
            // takes some fifty steps, or roughly three seconds.
            for (float t = 1f; t > 0f; t -= 0.02f)
            {
                var color = _ignoreText.color;
                color.a = t;
                _ignoreText.color = color;
                yield return new WaitForSeconds(0.06f);
            }
        }

        #endregion

        #region DisplayText
        public void RefreshOverlayText() { }


        /// <summary>
        /// Runs forever at one-second intervals. While VisibleStats is null, it waits for the first
        /// non-empty snapshot and copies it. After that, each stat moves one unit toward the
        /// model's value, and its Sign field records the direction. Example: a shown value of 50
        /// against an actual 53 becomes 51 with sign +1, and reaches 53 after three ticks; equal
        /// values give sign 0.
        /// </summary>
        private IEnumerator UpdateVisibleStats()
        {
            while (true)
            {
                if (VisibleStats == null)
                {
                    var snapshot = _student.GetMindSnapshot();
                    if (!snapshot.IsEmpty)
                    {
                        VisibleStats = new VisibleStats(snapshot);
                    }
                }
                else
                {
                    var snapshot = _student.GetMindSnapshot();
                    VisibleStats.ConcentrationSign = Math.Sign(snapshot.Concentration - VisibleStats.Concentration);
                    VisibleStats.Concentration += VisibleStats.ConcentrationSign;

                    VisibleStats.EnjoymentSign = Math.Sign(snapshot.Enjoyment - VisibleStats.Enjoyment);
                    VisibleStats.Enjoyment += VisibleStats.EnjoymentSign;

                    VisibleStats.KnowledgeSign = Math.Sign(snapshot.Knowledge - VisibleStats.Knowledge);
                    VisibleStats.Knowledge += VisibleStats.KnowledgeSign;
                }

                yield return new WaitForSeconds(1f);
            }
        }

        #endregion

        #region NpcAvatar  Implementation

        /// <summary>
        /// A forced action first stops every other current action, and each of their children, with
        /// Success; only then does the base bookkeeping run.
        /// </summary>
        public override void ActionStarted(ExecutableAction startedAction)
        {
            if (startedAction.IsForced)
            {
                foreach (var curAction in CurrentActions)
                {
                    if(curAction == startedAction) continue;

                    curAction.Stop(ActionState.Success);
                    foreach (var childrenAction in curAction.ChildrenExecutables)
                    {
                        childrenAction.Stop(ActionState.Success);
                    }
                }
            }
            
            base.ActionStarted(startedAction);
            RefreshOverlayText();

            // Only a go-out action raises OnStudentForceUnfocus, passing this avatar.
            if (startedAction is GoOutExecutable && OnStudentForceUnfocus != null)
            {
                OnStudentForceUnfocus(this);
            }

            // The label defaults to the first current action; when several actions run, the first
            // misbehaviour among them wins. Example: a sit action and a misbehaviour running
            // together show the misbehaviour's name.
            StringId stringId = CurrentActions[0].Action.StringId;

            if (CurrentActions.Count > 1)
            {
                if (CurrentActions.Exists(x => x.Action.IsMisbehaviour))
                {
                    stringId = CurrentActions.Find(x => x.Action.IsMisbehaviour).Action.StringId;
                }
            }

            // A zero StringId is only logged, along with the full action list; the name is still
            // looked up and displayed.
            if (stringId == 0)
            {
                Debug.LogError("Kid doing multiple actions and none of them are misbehav:");
                foreach (var executableAction in CurrentActions)
                {
                    Debug.LogError("Action : " + executableAction);
                }

                Debug.LogError("========================");
            }

            DisplayedActionName = Localizer.Instance.GetString(stringId);
        }

        public override void ActionFinished(ExecutableAction executableAction)
        {
            base.ActionFinished(executableAction);
            RefreshOverlayText();
            // Clears the label when no action is left; otherwise it shows the first remaining
            // action, without the misbehaviour preference used in ActionStarted.
            DisplayedActionName = CurrentActions.Empty() ? string.Empty : Localizer.Instance.GetString(CurrentActions[0].Action.StringId);

            // Only scenario student actions are reported back to the Student model.
            if (executableAction.Action is StudentAction action)
            {
                Student.ActionCompleted(action);
            }
        }

        #endregion

        public MindSnapshot UpdateMind(ExecutableAction execAction)
        {
            // Outside the classroom volume, the mind is left untouched and a default-constructed
            // snapshot is returned.
            if (IsInVolume(Placement.Classroom))
            {
                BaseAction targetForStudentAction = execAction.TargetExecutableAction?.Action;
                int targetRepeatCount = 0;
                float lectureOvertime = 0f;

                if (execAction is TeacherExecutableAction)
                {
                    // For teacher actions, RepeatCount is how many entries of this action type the
                    // acting avatar's history holds, and overtime is passed only for lecture
                    // actions; all other actions pass 0 for both.
                    targetRepeatCount = execAction.Actor.History.GetActionTypeCount(execAction.Action.GetType());
                    if (execAction is TeacherLectureExecutable lectureExecutable)
                    {
                        lectureOvertime = lectureExecutable.Overtime;
                    }
                }

                // The distance from the acting avatar to this student and one sixth of the frame's
                // delta time both feed the Student model; the snapshot it returns is the result of
                // this call.
                var stats = Student.UpdateMind(new MindUpdateParams()
                {
                    AppliedAction = execAction.Action,
                    TargetAction = targetForStudentAction,
                    RepeatCount = targetRepeatCount,
                    LectureOvertime = lectureOvertime,
                    DistanceToAction = Vector3.Distance(execAction.Actor.transform.position, ThisTransform.position),
                    AiSettings = AiSettings,
                    IsForced = execAction.IsForced,
                    DeltaTime = KarmaTime.DeltaTime / 6f
                });

                if (KarmaNetwork.IsConnected)
                {
                    // Other clients overwrite their copy of the mind with this snapshot; the
                    // caller keeps the one it computed locally.
                    PhotonView.RPC("OverrideMindWithSnapshot", PhotonTargets.Others, stats, string.Empty);
                }

                return stats;
            }

            return new MindSnapshot();
        }

        /// <summary>
        /// Receiving side of UpdateMind's broadcast. The overlay text argument is not used, and an
        /// avatar whose Student is not yet set ignores the snapshot.
        /// </summary>
        [RPC]
        public void OverrideMindWithSnapshot(MindSnapshot prms, string overlayText = "")
        {
            if (Student != null)
            {
                Student.OverrideMindWithSnapshot(prms);
            }
        }

        public Type Decide(List<StudentAction> allActions, TeacherAvatar teacherAvatar, System.Random random)
        {
            // The distance to the teacher is passed as the decision weight, so the same action
            // list can be weighed differently depending on the seat.
            float weight = Vector3.Distance(transform.position, teacherAvatar.transform.position);
            return Student.Decide(allActions, teacherAvatar.Teacher.TeacherParams, weight, random);
        }

        #region UI Utility

        public void AddParamsLog(BaseAction action, MindSnapshot prmsUpdate)
        {
            // Empty updates are dropped, so the log only holds entries that changed something.
            if (!prmsUpdate.IsEmpty)
            {
                _paramsLog.Add(new ParamsLog(KarmaTime.Time, action, prmsUpdate));
            }
        }

        public List<string> GetParamsLog()
        {
            List<string> retVal = new List<string>();
            _paramsLog.ForEach((log) => { retVal.Add(log.ToString()); });
            return retVal;
        }

        #endregion

        public void ShowObject(string visualName)
        {
           GameObject go = PersonalEnvironment.ShowObject(visualName);
           // Other clients, including later joiners through the buffered RPC, reparent the shown
           // object by its Photon view ID. Nothing is sent when offline or when no object was
           // shown.
           if (KarmaNetwork.IsConnected && go != null)
           {
               PhotonView.RPC("SetTabletopParent", PhotonTargets.OthersBuffered, go.GetPhotonView().viewID);
           }
        }

        [RPC]
        private void SetTabletopParent(int paperViewId)
        {
            StartCoroutine(SetTabletopParentCoroutine(paperViewId));
        }

        /// <summary>
        /// Polls every frame until the view exists locally and Init has set PersonalEnvironment,
        /// because the RPC can arrive before either of them.
        /// </summary>
        private IEnumerator SetTabletopParentCoroutine(int paperViewId)
        {
            global::PhotonView paperView = global::PhotonView.Find(paperViewId);
            while (paperView == null)
            {
                yield return null;
                paperView = global::PhotonView.Find(paperViewId);
            }
            Transform paper = paperView.transform;

            while (PersonalEnvironment == null)
            {
                yield return null;
            }

            paper.SetParent(PersonalEnvironment.TableTop);
        }

        public void SetTabletTexture(string imageName)
        {
            if (KarmaNetwork.IsConnected)
            {
                // AllBuffered includes the sender, so the direct call is made only when offline;
                // HideSelf, SetExecutableIcon and ClearExecutableIcon follow the same pattern.
                PhotonView.RPC("DoSetTabletTexture", PhotonTargets.AllBuffered, imageName);
            }
            else
            {
                DoSetTabletTexture(imageName);
            }
        }

        [RPC]
        private void DoSetTabletTexture(string imageName)
        {
            // Every tabletop child named WallPaper receives the texture; reading material gives
            // each renderer its own material instance.
            var texture = InterLevelData.UnityGameState.Load<Texture>(imageName);
            foreach (var t in PersonalEnvironment.TableTop.GetComponentsInChildren<Transform>())
            {
                if (t.name == "WallPaper")
                {
                    t.GetComponent<Renderer>().material.mainTexture = texture;
                }
            }
        }

        public void HideObject()
        {
            PersonalEnvironment.RemoveObject();
        }

        public void HideSelf()
        {
            if (KarmaNetwork.IsConnected)
            {
                PhotonView.RPC("DoHideSelf", PhotonTargets.AllBuffered);
            }
            else
            {
                DoHideSelf();
            }
        }

        [RPC]
        private void DoHideSelf()
        {
            // Hides the first skinned mesh, turns off every child collider and disables this
            // component, which stops its Unity update callbacks; the GameObject itself stays
            // active.
            GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
            foreach (Collider col in GetComponentsInChildren<Collider>())
            {
                col.enabled = false;
            }

            enabled = false;
        }

        protected override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            base.OnPhotonSerializeView(stream, info);

            // Writer and reader must keep the same order: the sitting flag first, then the
            // displayed action name.
            if ((stream.isWriting))
            {
                stream.SendNext(_animController.IsSitting);
                stream.SendNext(DisplayedActionName);
            }
            else
            {
                _animController.IsSitting = (bool) stream.ReceiveNext();
                DisplayedActionName = (string) stream.ReceiveNext();
            }
        }

        public int ApplyDealMethod(TeacherExecutableAction method, ExecutableAction target)
        {
            return Student.ApplyDealMethod(method.Action, target.Action);
        }

        public void PrintReasonerState()
        {
            Student.PrintReasonerState();
        }

        public void StopMisbehavioursCommand()
        {
            // Only the master client runs StopMisbehaviours, which logs all current actions and
            // then stops each misbehaviour with Success.
            PhotonView.RPC("StopMisbehaviours", PhotonTargets.MasterClient);
        }

        [RPC]
        private void StopMisbehaviours()
        {
            Debug.Log("stop misbehgav");
            foreach (var curAction in CurrentActions)
            {
                Debug.Log(curAction.Action.Name + " "+  curAction.Action.IsMisbehaviour);
            }
            foreach (ExecutableAction act in CurrentActions.Where(x => x.Action.IsMisbehaviour))
            {
                Debug.Log("im misbehav");
                act.Stop(ActionState.Success);
            }
        }

        #region Icon

        /// <summary>
        /// Reset to 0, meaning timeout, for each new icon. ClearExecutableIcon maps 1 to success
        /// and -1 to failure; any other value is only logged.
        /// </summary>
        public int dealtActionState;
        public void SetExecutableIcon(PrefabType iconName)
        {
            dealtActionState = 0;
            if (KarmaNetwork.IsConnected)
            {
                // The enum travels over the RPC as an int and is cast back on arrival;
                // PrefabType.None shows nothing.
                PhotonView.RPC("DoSetExecutableIcon", PhotonTargets.AllBuffered, (int)iconName);
            }
            else
            {
                DoSetExecutableIcon((int)iconName);
            }
        }

        [RPC]
        private void DoSetExecutableIcon(int iconInt)
        {
            PrefabType iconName = (PrefabType) iconInt;
            if (iconName == PrefabType.None) return;

            ExecutableIcon.Show(KarmaResources.Load<Sprite>(iconName));
        }

        public void ClearExecutableIcon()
        {
            if (KarmaNetwork.IsConnected)
            {
                // The current dealtActionState is passed as the RPC argument, so every client
                // plays the same outcome animation.
                PhotonView.RPC("DoClearExecutableIcon", PhotonTargets.AllBuffered, dealtActionState);
            }
            else
            {
                DoClearExecutableIcon(dealtActionState);
            }
        }

        [RPC]
        private void DoClearExecutableIcon(int dealtActionState)
        {
            if (ExecutableIcon != null)
            {
                if (dealtActionState == 1)
                {
                    ExecutableIcon.OnDealSuccessful();
                } else if (dealtActionState == -1)
                {
                    ExecutableIcon.OnDealFailed();
                }
                else if (dealtActionState == 0)
                {
                    ExecutableIcon.OnTimeout();
                }
                else
                {
                    Debug.LogError("DealtActionState : " + dealtActionState);
                }
            }
        }

        public void DoIgnoredExecutableIcon()
        {
            // Runs only on this client; the icon's coroutine is hosted on this avatar.
            StartCoroutine(ExecutableIcon.OnDealIgnored());
        }

        #endregion

        /// <summary>
        /// Holds one logged mind update, together with the time it was added and the localizer
        /// captured at creation.
        /// </summary>
        private struct ParamsLog
        {
            private readonly float _time;
            private readonly BaseAction _action;
            private readonly MindSnapshot _update;
            private readonly Localizer _localizer;

            public ParamsLog(float t, BaseAction a, MindSnapshot p)
            {
                this = new ParamsLog();
                _time = t;
                _action = a;
                _update = p;
                _localizer = Localizer.Instance;
            }

            public override string ToString()
            {
                // Time is truncated to whole seconds, so 12.7 prints as 12. A null action prints
                // the localized Initial text; any other action prints its StringId enum name,
                // which is not localized.
                string log = "\n[" + (_localizer.GetString(StringId.Time)) + " : " + (int) _time + "] "
                             + (_action != null ? _action.StringId.ToString() : _localizer.GetString(StringId.Initial)) + "\n";

                // Only stats whose change is not approximately zero get a line, written in the
                // standard fixed-point format.
                if (!Mathf.Approximately((float) _update.Concentration, 0f))
                    log += (_localizer.GetString(StringId.Concentration) + " :") + _update.Concentration.ToString("F") + "\n";

                if (!Mathf.Approximately((float) _update.Enjoyment, 0f))
                    log += (_localizer.GetString(StringId.Enjoyment) + " :") + _update.Enjoyment.ToString("F") + "\n";

                if (!Mathf.Approximately((float) _update.Knowledge, 0f))
                    log += (_localizer.GetString(StringId.Knowledge) + " :") + _update.Knowledge.ToString("F") + "\n";

                return log + "\n";
            }
        }
    }
}
