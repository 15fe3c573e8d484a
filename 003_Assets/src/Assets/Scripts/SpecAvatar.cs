/*
 * Drives a spectator avatar for its owning client. Each frame, WASD input becomes a smoothed
 * horizontal velocity, and the avatar moves only while its next position stays inside
 * MovementBounds. A per-frame coroutine eases rotation, field of view and vignette blur toward a
 * zoom target until all three settle. Clients that do not own the avatar hide it at start.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityStandardAssets.ImageEffects;
using System.Collections.Generic;

namespace Assets.Scripts
{
    public class SpecAvatar : PlayerAvatar
    {
        /// <summary>
        /// Multiplies Time.deltaTime to give the lerp factor for velocity and blur; at 60 fps the
        /// factor is about 0.17, so each frame closes about a sixth of the gap.
        /// </summary>
        private const float _acceleration = 10f;
        /// <summary>
        /// Step length in world units per frame, not per second, so travel speed grows with frame
        /// rate.
        /// </summary>
        private const float _speed = 0.025f;
        private Vector3 _targetSpeed;
        private Vector3 _currentSpeed;
        private VignetteAndChromaticAberration _vignette;
        private float _focusBlur;
        public Bounds MovementBounds { set; get; }
        public bool MouseMovements
        {
            get
            {
                return _mouseMovements;
            }
            set
            {
                _mouseMovements = value;
            }
        }

        private bool _isEnabled;
        public override bool IsEnabled
        {
            get
            {
                return _isEnabled;
            } 
            set
            {
                enabled = value;
                _isEnabled = value;
            }
        }
        private bool _mouseMovements;

        protected override void Awake()
        {
            base.Awake();
            _vignette = PlayerCamera.GetComponent<VignetteAndChromaticAberration>();
            _mouseMovements = GetComponent<SimpleMouseRotator>().enabled;
            // Keeps the blur configured on the camera's vignette as the focused value and starts
            // with none, so blur appears only while zoomed on a target.
            _focusBlur = _vignette.blur;
            _vignette.blur = 0;
        }

        protected override void DisownerStart()
        {
            base.DisownerStart();
            // On clients that do not own the avatar, the whole object is deactivated.
            gameObject.SetActive(false);
        }

        protected override void OwnerUpdate()
        {
            base.OwnerUpdate();
            //Movements
            var forward = new Vector3(ThisTransform.forward.x, 0, ThisTransform.forward.z);
            _targetSpeed = Vector3.zero;
            if (Input.GetKey(KeyCode.W))
            {
                _targetSpeed += forward * _speed;
            }
            if (Input.GetKey(KeyCode.A))
            {
                // In Unity's left-handed axes, the cross of forward and up points left, so A
                // strafes left and D strafes right.
                _targetSpeed += Vector3.Cross(forward, ThisTransform.up) * _speed;
            }
            if (Input.GetKey(KeyCode.S))
            {
                _targetSpeed += -forward * _speed;
            }
            if (Input.GetKey(KeyCode.D))
            {
                _targetSpeed += -Vector3.Cross(forward, ThisTransform.up) * _speed;
            }
            _currentSpeed = Vector3.Lerp(_currentSpeed, _targetSpeed, Time.deltaTime * _acceleration);

            // A step that would leave MovementBounds is skipped for that frame, while
            // _currentSpeed keeps its value.
            if (MovementBounds.Contains(ThisTransform.position + _currentSpeed))
                ThisTransform.position += _currentSpeed;
        }

        protected override IEnumerator FocusLoopCoroutine()
        {
            while (true)
            {
                if (IsFocusing)
                {
                    bool isInFocus = ZoomTransform != null;
                    float targetFov = 60;
                    Transform cameraTransform = PlayerCamera.transform;
                    bool rotationAccurate = true;
                    float targetBlur = isInFocus ? _focusBlur : 0;
                    if (ZoomTransform != null)
                    {
                        targetFov = Mathf.Clamp(CalculateFov(ZoomTransform), 15, 60);
                        Quaternion targetRotation = Quaternion.LookRotation(ZoomTransform.position - ThisTransform.position);
                        ThisTransform.rotation = Quaternion.Slerp(ThisTransform.rotation, targetRotation, Time.deltaTime * 5);
                        rotationAccurate = Vector3.Angle(cameraTransform.forward, ZoomTransform.position - cameraTransform.position) < 0.5f;
                    }
                    PlayerCamera.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, targetFov, Time.deltaTime * 5);
                    bool fovAccurate = isInFocus ? PlayerCamera.fieldOfView < targetFov + 1 : PlayerCamera.fieldOfView > targetFov - 1;
                    _vignette.blur = Mathf.Lerp(_vignette.blur, targetBlur, Time.deltaTime * _acceleration);
                    bool blurAccurate = Mathf.Abs(_vignette.blur - targetBlur) < 0.1f;

                    // Focusing ends once the FOV is within 1°, the camera aim is within 0.5° and
                    // the blur is within 0.1 of its target; the loop keeps yielding every frame.
                    IsFocusing = !(fovAccurate && rotationAccurate && blurAccurate);
                }
                yield return null;
            }
        }
    }
}
