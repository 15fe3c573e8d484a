/*
 * Base behaviour for all avatars. Awake builds the history, the layer lookups and the component
 * references, and registers the avatar with the audio manager; OnDestroy removes it. Start and
 * Update run the owner hooks when offline or on the owning client, and there the time since the
 * last started action is counted. On other clients the hooks ease the transform toward the
 * position and rotation last read in OnPhotonSerializeView. Trigger callbacks track which volume
 * layers enclose the avatar, which IsInVolume and IsInPlaceFor read, and the names of the trigger
 * volumes it is inside.
 */
namespace Assets.Scripts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Managers;
    using Actions;
    using ScenarioManagerLibrary;
    using ScenarioManagerLibrary.LectureFlowNamespace;
    using UnityEngine;
    using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
    using Managers.TabletApps;
    using Tablet = Assets.Scripts.Managers.TabletApps.Tablet;

    public class Avatar : MonoBehaviour
    {
        protected PhotonView PhotonView;
        protected Transform ThisTransform;
        /// <summary>
        /// Running actions; IsMoving and GetExecutableAction scan this list.
        /// </summary>
        public List<ExecutableAction> CurrentActions = new List<ExecutableAction>();
        public int AvatarId { get; set; }

        public History History { get; private set; }

        public HashSet<string> TriggeredVolumes { get; set; }

        /// <summary>
        /// Layers of the colliders enclosing the avatar. Each layer is stored once, so leaving any
        /// one collider of a layer removes that layer.
        /// </summary>
        private readonly HashSet<int> _encapsulatingVolumes = new HashSet<int>();
        private int _triggerVolumeLayer;
        private int _corridorVolumeLayer;
        private int _classroomVolumeLayer;

        /// <summary>
        /// Only Corridor and Classroom are mapped, so IsInVolume with any other Placement throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Placement, int> _placementLayerMapping = new Dictionary<Placement, int>();
        private Vector3 _receivedPos;
        private Quaternion _receivedRot;
        public Animator Animator { get; set; }
        public StudentAnimController AnimController { get; set; }

        /// <summary>
        /// -1 means no action has started yet; OwnerUpdate counts upward only after ActionStarted
        /// sets it to 0.
        /// </summary>
        public float PassTimeFromPreviousAction { get; set; }

        public Tablet Tablet { get; set; }

        public virtual bool IsEnabled { get; set; }

        public virtual bool DisableEyeContact { get; set; }

        public bool IsMoving => CurrentActions.Any(c => c is MoveExecutable);
        public AudioManager.AudioPlayer Audio => AudioManager.Instance.GetPlayerForAvatar(this);

        protected virtual void Awake()
        {
            ThisTransform = transform;
            History = new History();
            TriggeredVolumes = new HashSet<string>();
            _triggerVolumeLayer = LayerMask.NameToLayer("TriggerVolume");
            _corridorVolumeLayer = LayerMask.NameToLayer("CorridorVolume");
            _classroomVolumeLayer = LayerMask.NameToLayer("ClassroomVolume");
            _placementLayerMapping.Add(Placement.Corridor, _corridorVolumeLayer);
            _placementLayerMapping.Add(Placement.Classroom, _classroomVolumeLayer);
            // Seeded so the avatar counts as being in the classroom before any trigger fires; the
            // first exit from a classroom-layer volume clears it.
            _encapsulatingVolumes.Add(_classroomVolumeLayer);
            PassTimeFromPreviousAction = -1;
            Animator = GetComponent<Animator>();
            PhotonView = gameObject.GetPhotonView();
            AnimController = GetComponent<StudentAnimController>();
            AudioManager.Instance.AddAvatar(this);
        }

        protected virtual void Start()
        {
            // Offline, the local copy always takes the owner path, so PhotonView.isMine is read
            // only when connected.
            if (!KarmaNetwork.IsConnected || PhotonView.isMine)
                OwnerStart();
            else
                DisownerStart();
        }

        protected virtual void OnDestroy()
        {
            AudioManager.Instance.RemoveAvatar(this);
        }

        protected virtual void OwnerStart() { }

        protected virtual void DisownerStart() { }

        private void Update()
        {
            if (!KarmaNetwork.IsConnected || PhotonView.isMine)
                OwnerUpdate();
            else
                DisownerUpdate();
        }

        protected virtual void OwnerUpdate()
        {
            if (PassTimeFromPreviousAction >= 0)
            {
                PassTimeFromPreviousAction += KarmaTime.DeltaTime;
            }
        }

        protected virtual void DisownerUpdate()
        {
            // More than 1 unit away, it jumps to the received position; closer, it closes
            // DeltaTime*10 of the gap each frame, about a sixth at 60 fps.
            if (Vector3.Distance(ThisTransform.position, _receivedPos) > 1)
                ThisTransform.position = _receivedPos;
            else
                ThisTransform.position = Vector3.Lerp(ThisTransform.position, _receivedPos, KarmaTime.DeltaTime * 10);
            // Rotation follows the same scheme: a gap over 1 degree snaps, and smaller gaps are
            // slerped.
            if (Quaternion.Angle(ThisTransform.rotation, _receivedRot) > 1)
                ThisTransform.rotation = _receivedRot;
            else
                ThisTransform.rotation = Quaternion.Slerp(ThisTransform.rotation, _receivedRot,
                    KarmaTime.DeltaTime * 10);
        }

        public virtual void ActionStarted(ExecutableAction executableAction)
        {
            PassTimeFromPreviousAction = 0;
        }

        public virtual void ActionFinished(ExecutableAction executableAction)
        {

        }

        public bool IsPerformingActionOfType(Type sAction)
        {
            return GetExecutableAction(sAction) != null;
        }

        public ExecutableAction GetExecutableAction(Type sAction)
        {
            // Matches the exact runtime type of the wrapped action, so subclasses of sAction are
            // not found; returns null when no such action runs.
            return CurrentActions.Find(exAc => exAc.Action.GetType() == sAction);
        }

        public bool IsInVolume(Placement place)
        {
            return _encapsulatingVolumes.Contains(_placementLayerMapping[place]);
        }

        public bool IsInPlaceFor(BaseAction action)
        {
            // True if the avatar is in any of the action's available placements; false when that
            // list is empty.
            return action.AvailablePlacements.Any(IsInVolume);
        }

        private void OnTriggerEnter(Collider coll)
        {
            _encapsulatingVolumes.Add(coll.gameObject.layer);
            // Trigger-layer colliders are recorded by name in a set, so two volumes with the same
            // name count as one.
            if (coll.gameObject.layer == _triggerVolumeLayer)
            {
                TriggeredVolumes.Add(coll.name);
            }
        }

        private void OnTriggerExit(Collider coll)
        {
            _encapsulatingVolumes.Remove(coll.gameObject.layer);
            if (coll.gameObject.layer == _triggerVolumeLayer)
            {
                TriggeredVolumes.Remove(coll.name);
            }
        }

        protected virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // Writer and reader must keep the same order, position then rotation, or the casts on
            // receive fail.
            if (stream.isWriting)
            {
                stream.SendNext(ThisTransform.position);
                stream.SendNext(ThisTransform.rotation);
            }
            else
            {
                _receivedPos = (Vector3) stream.ReceiveNext();
                _receivedRot = (Quaternion) stream.ReceiveNext();
            }
        }
    }
}
