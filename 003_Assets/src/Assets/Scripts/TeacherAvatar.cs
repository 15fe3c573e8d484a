/*
 * Drives the teacher avatar for the owning client and for remote copies: the owner keeps its
 * camera, reads Kinect joint data and tracks distance walked, while remote copies disable the
 * camera, add an AvatarReceiver and apply the received Kinect pose. OnPhotonSerializeView carries
 * optional VisibleStats and that pose in a fixed order. cameraFOV is the resting view shared by
 * OculusMode, the zoom gesture and FocusLoopCoroutine, which eases the camera toward
 * ZoomTransform.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;

namespace Assets.Scripts
{
	public class TeacherAvatar : PlayerAvatar
	{	
		private float cameraFOV = 60;
		private GameObject _equippedItemGo;
		private UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration _vignette;
		private float _focusBlur;
		private AvatarController _avatarController;
		private KinectAvatarData _kinectAvatarData;
		[SerializeField] private Transform[] _kinectJointsToHide;
		[SerializeField] private Transform _kinectCameraParent;
		private Vector3 _lastPosition;

		public Teacher Teacher { get; set; }
		public StudentAvatar EyeContactedStudent { get; set; }
		public Item EquippedItem { get; private set; }
		public GameObject CameraChild { get; private set; }
		public Dictionary<string, Transform> ItemSlots { get; set; }
        public VisibleStats VisibleStats { get; set; }

        /// <summary>
        /// Write-only: Kinect mode forces the 77-degree view even when value is false, otherwise 60
        /// is used; the camera and cameraFOV are set together.
        /// </summary>
        public bool OculusMode
        {
            set
            {
                if (value || _kinectMode)
                    PlayerCamera.fieldOfView = cameraFOV = 77;
                else
                    PlayerCamera.fieldOfView = cameraFOV = 60;
            }
        }

		public float DistanceTraveled { get; private set; }

		protected override void Awake()
		{
			base.Awake();
		    // First throws if no child named ItemSlots exists, so the prefab must contain one.
		    InitializeItemSlots(GetComponentsInChildren<Transform>().First(x => x.name == "ItemSlots"));
			StartCoroutine(EnableFootstepCoroutine());
            // Spectators start with VisibleStats of 50, 50, 50; for others it stays null, which
            // OnPhotonSerializeView writes as the -1 marker.
            if (KarmaNetwork.IsSpectator)
            {
                VisibleStats = new VisibleStats(50, 50, 50);
            }
                

			_vignette = PlayerCamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
			// The vignette's configured blur becomes the zoom target, and the live blur starts at
			// 0 until focusing on a target.
			_focusBlur = _vignette.blur;
			_vignette.blur = 0;

			// Outside Kinect mode the Animator drives the body and the AvatarController is
			// removed, so _avatarController stays null and the Kinect extract and apply steps in
			// the update methods are skipped.
			if (_kinectMode)
			{
				_avatarController = GetComponent<AvatarController>();
            }
			else
			{
				Animator.enabled = true;
                Destroy(GetComponent<AvatarController>());
			}

			_kinectAvatarData = new KinectAvatarData();

			Teacher = new Teacher();

            _lastPosition = ThisTransform.position;

			KinectZoomGestureListener.OnZoomProgress += KinectZoomGestureListener_OnZoomProgress;
            
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			KinectZoomGestureListener.OnZoomProgress -= KinectZoomGestureListener_OnZoomProgress;
		}

		private void KinectZoomGestureListener_OnZoomProgress(float deltaZoom)
		{
			// Positive deltaZoom narrows the view: with cameraFOV 60, a delta of 5 gives 55, while
			// a delta of -40 would give 100 and is clamped to 90.
			PlayerCamera.fieldOfView = cameraFOV = Mathf.Clamp(cameraFOV - deltaZoom, 12f, 90f);
		}

		private IEnumerator EnableFootstepCoroutine()
		{
			yield return new WaitForSeconds(1);
			GetComponent<AudioSource>().enabled = true;
		}

		private void InitializeItemSlots(Transform container)
		{
			ItemSlots = new Dictionary<string, Transform>();
			var itemSlots = container.GetComponentsInChildren<Transform>();
			
			foreach (var itemSlot in itemSlots)
			{
				if (itemSlot == container)
					continue;
				
				// Keyed by child name, nested descendants included; Dictionary.Add throws if two
				// slots share a name.
				ItemSlots.Add(itemSlot.name, itemSlot);
			}
		}

		protected override void OwnerStart()
		{
			base.OwnerStart();

			GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().CanWalk = false;
			GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().CanLook = false;
			CameraChild = GetComponentInChildren<Camera>().gameObject;
			IsEnabled = true;

			// Hide kinect joints
			if (_kinectMode)
			{
				// Zeroing scale and local position collapses these joints; the camera is then
				// reparented to _kinectCameraParent, keeping its world pose.
				for (var i = 0; i < _kinectJointsToHide.Length; i++)
				{
					_kinectJointsToHide[i].localScale = Vector3.zero;
					_kinectJointsToHide[i].localPosition = Vector3.zero;
				}

				if (PlayerCamera)
					PlayerCamera.transform.SetParent(_kinectCameraParent, true);
			}
		}

		protected override void DisownerStart()
		{
			base.DisownerStart();

			GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().CanWalk = false;
			GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().CanLook = false;
			CameraChild = GetComponentInChildren<Camera>().gameObject;
			// Remote copies switch this camera off so only the owner renders from it.
			CameraChild.GetComponent<Camera>().enabled = false;
			Animator.SetBool("Sit", false);
			gameObject.AddComponent<AvatarReceiver>();
		}

		/// <summary>
		/// Returns true whenever the inventory holds a T, including when the prefab is missing and
		/// only an error is logged; the prefab's name must be a key in ItemSlots or the indexer
		/// throws.
		/// </summary>
		public bool Equip<T>() where T : Item
		{
			if (Teacher.Inventory.Exists<T>())
			{
				EquippedItem = Teacher.Inventory.GetItem<T>();
				var equippedItemPrefab = KarmaResources.Load<GameObject>(PrefabType.TeacherItem, EquippedItem.VisualName, EquippedItem.VisualName);

                if (equippedItemPrefab)
                {
                    _equippedItemGo = Instantiate(equippedItemPrefab);

                    _equippedItemGo.transform.parent = ItemSlots[equippedItemPrefab.name];
                    // Assigning parent keeps the world pose, so local rotation, position and scale
                    // are reset to sit exactly on the slot.
                    _equippedItemGo.transform.localEulerAngles = Vector3.zero;
                    _equippedItemGo.transform.localPosition = Vector3.zero;
                    _equippedItemGo.transform.localScale = Vector3.one;
                    _equippedItemGo.layer = LayerMask.NameToLayer("TeacherEquip"); // Item yukariya fazla yaklasinca bug yapmasini onlemek icin
                }
                else
                {
                    Debug.LogError("EquipItem : Item prefab not found : " + EquippedItem.VisualName);
                }
                

				return true;
			}
		
			return false;
		}

		public void Unequip()
		{
			EquippedItem = null;
			Destroy(_equippedItemGo);
		}


		protected override void OwnerUpdate()
		{
            base.OwnerUpdate();
		    // While paused the Animator runs at 0.0001, which holds the pose; otherwise it follows
		    // KarmaTime.TimeScale.
		    Animator.speed = KarmaTime.IsPaused ? 0.0001f : KarmaTime.TimeScale;

			if (_avatarController != null)
				_avatarController.ExtractData(ref _kinectAvatarData);

			// Sums per-frame movement of the owner only; remote copies never add to it.
			DistanceTraveled += Vector3.Distance(ThisTransform.position, _lastPosition);
			_lastPosition = ThisTransform.position;
		}
		

		protected override void DisownerUpdate()
		{
            base.DisownerUpdate();

			if (_avatarController != null)
				_avatarController.ApplyData(_kinectAvatarData);

			Animator.speed = KarmaTime.IsPaused ? 0.0001f : KarmaTime.TimeScale;
		}

		public override void ActionStarted(ExecutableAction executableAction)
		{
			base.ActionStarted(executableAction);

			// While a lecture runs, a running idle action is suspended; ActionFinished resumes it
			// when that lecture ends.
			if (executableAction is TeacherLectureExecutable)
			{
				var lectureAction = CurrentActions.Find(x => x is TeacherIdleExecutable);
				if (lectureAction != null)
					lectureAction.Suspend();
			}
		}

		public override void ActionFinished(ExecutableAction executableAction)
		{
			base.ActionFinished(executableAction);

			if (executableAction is TeacherLectureExecutable)
			{
				var lectureAction = CurrentActions.Find(x => x is TeacherIdleExecutable);
				if (lectureAction != null)
					lectureAction.Resume();
			}
        }

	    private float PointRayDistance(Ray ray, Vector3 point)
		{
			// Perpendicular distance from point to the ray's infinite line: it removes the
			// component of origin minus point that lies along the direction, which relies on
			// Unity's Ray keeping a unit direction.
			return (ray.origin - point - Vector3.Dot(ray.origin - point, ray.direction)*ray.direction).magnitude;
		}

		protected override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
			base.OnPhotonSerializeView(stream, info);

			// Write order: int 1 followed by VisibleStats, or -1; then a bool; if true, Trans, a
			// joint count and that many rotations. The read branch must consume exactly this
			// sequence.
			if (stream.isWriting)
			{
                if (VisibleStats != null)
                {
                    stream.SendNext(1);
                    VisibleStats.Serialize(stream);
                }
			    else
			    {
                    stream.SendNext(-1);
                }

                if (_kinectAvatarData == null)
				{
					stream.SendNext(false);
				}
				else
				{
					stream.SendNext(true);
					stream.SendNext(_kinectAvatarData.Trans);

					var jointCount = _kinectAvatarData.JointRotations.Count;
					stream.SendNext(jointCount);

					for (var i = 0; i < jointCount; i++)
					{
						stream.SendNext(_kinectAvatarData.JointRotations[i]);
					}
				}
			}
			else
			{
			    var isSpectator = (int) stream.ReceiveNext() == 1;
			    if (isSpectator)
			    {
			        VisibleStats.Deserialize(stream);
			    }

			    var kinectEnabled = (bool)stream.ReceiveNext();
				if (kinectEnabled)
				{					
					_kinectAvatarData.Trans = (Vector3)stream.ReceiveNext();

					var jointCount = (int)stream.ReceiveNext();
					_kinectAvatarData.JointRotations.Clear();

					for (var i = 0; i < jointCount; i++)
					{
						_kinectAvatarData.JointRotations.Add((Quaternion)stream.ReceiveNext());
					}
				}
			}
		}

		protected override IEnumerator FocusLoopCoroutine()
		{
			while (true)
			{
				if (IsFocusing)
				{
					bool isZooming = ZoomTransform != null;

					float targetFOV = cameraFOV;
					Transform pCam = PlayerCamera.transform;

					float targetBlur = isZooming ? _focusBlur : 0;

					// _camLerpTime grows by 0.7 per second, so a focus starting from 0 ends after
					// about 1.43 seconds; since each Slerp and Lerp starts from the current value
					// with a growing t, the motion converges quickly.
					if (_camLerpTime < 1.0f)
					{
						_camLerpTime += Time.deltaTime*0.7f;

						if (isZooming)
						{
							// The zoomed view is kept between 15 and cameraFOV: a computed 8
							// becomes 15, and a computed 70 with cameraFOV 60 becomes 60.
							targetFOV = Mathf.Clamp(CalculateFov(ZoomTransform), 15f, cameraFOV);

							if (_kinectMode == false)
							{
								// Rotate both
								Vector3 dirTowards = Vector3.ProjectOnPlane(ZoomTransform.position - ThisTransform.position, Vector3.up);
								// The body yaws on the horizontal plane and the camera pitches
								// within the body's vertical plane, so neither rolls.
								ThisTransform.rotation = Quaternion.Slerp(ThisTransform.rotation, Quaternion.LookRotation(dirTowards), _camLerpTime);

								Vector3 camDirTowards = Vector3.ProjectOnPlane(ZoomTransform.position - pCam.position, -ThisTransform.right);
								pCam.rotation = Quaternion.Slerp(pCam.rotation, Quaternion.LookRotation(camDirTowards), _camLerpTime);

							}
							else
							{
								// Only rotate camera
								pCam.rotation = Quaternion.Slerp(pCam.rotation, Quaternion.LookRotation(ZoomTransform.position - pCam.position), _camLerpTime);
							}
						}
						else
						{
							if (_kinectMode)
							{
								pCam.localRotation = Quaternion.Slerp(pCam.localRotation, _camInitialRotation, _camLerpTime);
							}
						}

						PlayerCamera.fieldOfView = Mathf.Lerp(PlayerCamera.fieldOfView, targetFOV, _camLerpTime);
						_vignette.blur = Mathf.Lerp(_vignette.blur, targetBlur, _camLerpTime);
					}

					IsFocusing = _camLerpTime < 1.0f;
				}
				else if (_kinectMode && ZoomTransform != null)
				{
					PlayerCamera.transform.rotation = Quaternion.LookRotation(ZoomTransform.position - PlayerCamera.transform.position);
				}

				yield return null;
			}
		}

		public void SetStartPosition(Vector3 position)
		{
			// Moving the avatar and the distance baseline together means this jump adds nothing to
			// DistanceTraveled.
			_lastPosition = ThisTransform.position = position;
		}
	}
}
