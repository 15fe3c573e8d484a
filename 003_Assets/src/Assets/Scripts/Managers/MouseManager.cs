/*
 * Turns mouse and touch input into teacher-avatar events once per frame. A press and release
 * counts as a click only when it is short and has not moved far. Dragging drives a temporary
 * trackball that rotates the teacher, unless FPS mode is on, in which case raw mouse axes do. A
 * raycast from the cursor highlights students and tracks eye contact, and clicks on students, the
 * floor, boards or empty space are routed to events. Update must run every frame, because
 * _mouseDown, _mouseMoved, _mouseDownPosition and pressTime carry a press from one frame to the
 * next.
 */
using Assets.Scripts.Actions;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using Debug = UnityEngine.Debug;

namespace Assets.Scripts.Managers
{
	public class MouseManager : IMouseManager
	{
		/// <summary>
		/// Backing field for EyeContactedStudent; go through the property so the teacher avatar
		/// stays in sync.
		/// </summary>
		private StudentAvatar _eyeContactedStudent;
		private bool m_fpsMode;
		private readonly IInterfaceManager _interfaceManager;
		private readonly ITrackballManager _trackballManager;
		private readonly TeacherAvatar _teacherAvatar;
		private readonly PathVisualizer _pathVisualizer;

		private const float MousePanSpeed = 15f;
		/// <summary>
		/// Maximum cursor travel in screen pixels before a press counts as a drag. In Kinect mode
		/// it becomes 27 * 4.75 = 128.25.
		/// </summary>
		private float MouseMoveThreshold = 27f;
		private readonly int _triggerlayerMask;
		private readonly int _smartboardLayer;
		private readonly int _blackboardLayer;
		private readonly int _floorLayer;

		/// <summary>
		/// Click flag for the current frame. It is set on release and cleared at the end of
		/// Update's non-UI branch.
		/// </summary>
		private bool _mouseClick;
		private bool _mouseMoved = true;
		private bool _mouseDown;
		private readonly bool _kinectMode;
		private Vector3 _mouseDownPosition;

		public event StopTeacherAvatar OnStopTeacherAvatar;
		public event AxisUpdate OnAxisUpdate;
		public event RotateTeacher OnRotateTeacher;
		public event UnfocusCam OnUnfocusCam;
		public event ClickEmpty OnClickEmpty;
		public event ClickStudent OnClickStudent;
		public event ClickFloor OnClickFloor;
		public event OpenSmartBoard OnOpenSmartBoard;
		public event OpenBlackBoard OnOpenBlackBoard;
        public event EstablishEyeContact OnEstablishEyeContact;
        

		public MouseManager(TeacherAvatar teacherAvatar)
		{
			_interfaceManager = KarmaManagers.InterfaceManager;
			_pathVisualizer = new PathVisualizer();
            
			_teacherAvatar = teacherAvatar;

			_trackballManager = KarmaManagers.TrackballManager ?? new TrackballManager(_interfaceManager, teacherAvatar);
			// These lambdas re-raise the trackball's events to this manager's own subscribers at
			// the moment they fire.
			_trackballManager.OnAxisUpdate += (x,y) => OnAxisUpdate(x,y);
			_trackballManager.OnStopTeacherAvatar += () => OnStopTeacherAvatar();

			// Bits for the four volume and teacher layers. The raycast in
			// MouseInteractionsOutsideUi inverts this mask so those colliders never block the
			// cursor.
			_triggerlayerMask = (1 << LayerMask.NameToLayer("TriggerVolume")) | (1 << LayerMask.NameToLayer("CorridorVolume")) | (1 << LayerMask.NameToLayer("ClassroomVolume")) | (1 << LayerMask.NameToLayer("Teacher"));
			_smartboardLayer = LayerMask.NameToLayer("SmartBoard");
			_blackboardLayer = LayerMask.NameToLayer("BlackBoard");
			_floorLayer = LayerMask.NameToLayer("Floor");

			_kinectMode = InterLevelData.KinectMode;
			if(_kinectMode) {
				MouseMoveThreshold *= 4.75f;
			}
		}

		public StudentAvatar EyeContactedStudent
		{
			get { return _eyeContactedStudent; }
			// Every assignment is mirrored to the teacher avatar, so both sides always see the
			// same student.
			private set
			{
				_eyeContactedStudent = value;
				_teacherAvatar.EyeContactedStudent = value;
			}
		}


		public StudentAvatar HighlightedStudent { get; private set;  }
	    
		public bool FPSMode
		{
			get
			{
			     // While the interface is open, this reports false without changing the stored
			     // flag, so FPS mode returns when the interface closes.
			     if (_interfaceManager.IsEnabled) {
				    return false;
			    }
				return m_fpsMode;
			}
			set
			{
				// Spectators are always forced out of FPS mode. For others, a change is ignored
				// while the interface is open, and entering FPS mode drops any temporary
				// trackball.
				if (KarmaNetwork.IsSpectator) {
					m_fpsMode = false;
				} else {
					if (m_fpsMode != value && !_interfaceManager.IsEnabled) {
						m_fpsMode = value;
						if (m_fpsMode) {
							_trackballManager.RemoveTempTrackball();
						}
					}
				}
			}
		}

		public void Update(IEventManager eventManager)
		{
            // The student's flag is reset before the event fires, so each eye contact is reported
            // once rather than every frame.
            if(EyeContactedStudent != null && EyeContactedStudent.CanFireLookAtAction) {
                EyeContactedStudent.CanFireLookAtAction = false;
                OnEstablishEyeContact(EyeContactedStudent);
            }

            if(Input.GetKeyDown(KeyCode.F) && Input.GetKey(KeyCode.LeftControl)) {
				// Toggles from the stored flag rather than the getter, so it works even while the
				// interface masks FPS mode.
				FPSMode = !m_fpsMode;
				Debug.Log("switched fps mode: " +m_fpsMode);
			}

			if (FPSMode) {
				Cursor.lockState = CursorLockMode.Locked;
			} else {
				Cursor.lockState = CursorLockMode.None;
			}

			// Reset to the normal cursor every frame; MouseInteractionsOutsideUi may override this
			// later in the same frame.
			KarmaCursor.Set(KarmaCursorMode.Normal);
			if (Input.GetMouseButtonUp(0) ) {
				Debug.Log(" Input Up " + (Time.time - pressTime));
				// Example: a press at 3.0 s and a release at 3.4 s gives 0.4 < 0.5, which is a
				// click if the cursor stayed within the threshold.
				if ((Time.time - pressTime) < 0.5f && !_mouseMoved && _mouseDown) {
					_mouseClick = true;
				}
				_trackballManager.RemoveTempTrackball();
				_mouseMoved = false;
				_mouseDown = false;
			}

			// Rotation is scaled by MousePanSpeed, so an axis value of 0.2 rotates by 3.
			Vector2 rotation = FPSMode ? new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y")) : _trackballManager.GetTrackballRotation();
			if (rotation != Vector2.zero && OnRotateTeacher!=null) {
				OnRotateTeacher(rotation.x * MousePanSpeed, rotation.y * MousePanSpeed);
			}

			if (!EventSystem.current.IsPointerOverGameObject()) {
				// With touch, only the first touch starts a press, and only when that finger is
				// not over UI.
				if (Input.touchCount > 0) {
					// A touch press is registered from a touch beginning, and its position is read
					// from mousePosition.
					if (Input.GetTouch(0).phase == TouchPhase.Began) {
						if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) {
							_mouseMoved = false;
							_mouseDownPosition  = Input.mousePosition;
							_mouseDown = true;
							pressTime = Time.time;
							Debug.Log(" Input Down"+ pressTime);
						}
					}
				} else if (Input.GetMouseButtonDown(0)) {
					_mouseMoved = false;
					_mouseDownPosition = Input.mousePosition;
					_mouseDown = true;
					pressTime = Time.time;
					Debug.Log(" Input Down"+ pressTime);
				}
				if (!_kinectMode && _mouseDown) {
					// Once the distance exceeds the threshold, _mouseMoved stays true until
					// release, which prevents the click.
					float mouseDownDist = Vector3.Distance(_mouseDownPosition, Input.mousePosition);
					if (mouseDownDist > MouseMoveThreshold) {
						_mouseMoved = true;
					}
				}
				if (!FPSMode && _mouseDown && _mouseMoved) {
					// Called on every frame of a non-FPS drag, anchored at the original press
					// position.
					_trackballManager.CreateTempTrackball(_mouseDownPosition, _teacherAvatar);
				}
				if (_teacherAvatar.IsEnabled) {
					MouseInteractionsOutsideUi();
				}
                
				_mouseClick = false;
			}
		}

		private void MouseInteractionsOutsideUi() {
			// Raycasts from the cursor and handles student hover and click, floor clicks, board
			// clicks, and finally empty clicks. Each handled click returns early, so one click
			// raises at most one event.
			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out var hit, float.MaxValue, ~_triggerlayerMask)) {

				// A student only counts when interaction is enabled and the camera is not zoomed
				// on a transform.
				if(_teacherAvatar.InteractionEnabled && hit.transform.GetComponent<StudentAvatar>() != null && _teacherAvatar.ZoomTransform == null) {
					KarmaCursor.Set(KarmaCursorMode.CrosshairHighlight);
					_pathVisualizer.Devisualize();
					var clickedStudent = hit.transform.GetComponent<StudentAvatar>();
				
					if(_mouseClick) {
						// Alt wins over Shift when both are held, because it is checked second.
						KeyCode mod = KeyCode.None;
						if(Input.GetKey(KeyCode.LeftShift)) {
							mod = KeyCode.LeftShift;
						}
						if(Input.GetKey(KeyCode.LeftAlt)) {
							mod = KeyCode.LeftAlt;
						}
                        OnClickStudent?.Invoke(clickedStudent, mod);
                        return;
					}
					else {
						HighlightedStudent = clickedStudent;
						// When eye contact moves to another student, the previous student's
						// indicator is hidden first.
						if(EyeContactCheck(clickedStudent.EyeContactIndicator)) {
							if(EyeContactedStudent != clickedStudent && EyeContactedStudent != null) {
								EyeContactedStudent.IsEyeContactVisible = false;
							}
							EyeContactedStudent = clickedStudent;
							EyeContactedStudent.IsEyeContactVisible = true;
						}
						else {
							if(EyeContactedStudent != null) {
								EyeContactedStudent.IsEyeContactVisible = false;
							}
							EyeContactedStudent = null;
						}
					}
				}
				else {
					KarmaCursor.Set(KarmaCursorMode.Crosshair);
					HighlightedStudent = null;
					if(EyeContactedStudent != null) {
						EyeContactedStudent.IsEyeContactVisible = false;
					}
					EyeContactedStudent = null;

					// Floor clicks are ignored while the interface is open. Hovering the floor
					// without a click leaves any drawn path in place; other surfaces clear it.
					if(!_interfaceManager.IsEnabled && hit.transform.gameObject.layer == _floorLayer) {
                        if (_mouseClick)
                        {
                            OnClickFloor(hit.point);
                            _pathVisualizer.SetDestinationMarker(hit.point);
                            return;
                        }
					}
					else {
						_pathVisualizer.Devisualize();
					}
					_interfaceManager.ShowStudentTooltip(false, null);
				}
			}
			else {
				return;
			}

			// This second raycast has no layer mask, and it checks for the boards only on clicks
			// while the interface is closed.
			if (_mouseClick && Physics.Raycast(ray, out hit) && !_interfaceManager.IsEnabled){
				if(hit.transform.gameObject.layer == _smartboardLayer) {
					OnOpenSmartBoard();
					return;
				} else if(hit.transform.gameObject.layer == _blackboardLayer) {
					OnOpenBlackBoard();
					return;
				}    	
			}

			// Reached only by clicks that no earlier branch consumed, such as a click on non-floor
			// scenery.
			if(_mouseClick && !EventSystem.current.IsPointerOverGameObject()) {
				OnClickEmpty();
			}
		}

		/// <summary>
		/// Time.time of the last press, compared on release to tell a click from a hold.
		/// </summary>
		private float pressTime;

		/// <summary>
		/// Returns true if a student is facing the teacher. Returns false if eye contact is disabled
		/// </summary>
		private bool EyeContactCheck(Transform student) {
			if (_teacherAvatar.DisableEyeContact) {
				return false;
			}
            // This is the angle between the student's facing direction and the direction from the
            // student to the teacher. Facing the teacher gives 0°, facing sideways gives 90°
            // (still counts), and facing away gives 180°.
            var angle = Vector3.Angle(_teacherAvatar.transform.position - student.position, student.forward);
            return angle < 100f;
		}

	}
}
