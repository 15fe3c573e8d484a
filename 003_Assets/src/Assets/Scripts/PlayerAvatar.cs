/*
 * The player's avatar, which owns a child camera and a zoom focus. Awake tags that camera
 * "MainCamera" only offline or for the owning client, so Camera.main resolves to the local
 * player's view. Owner start enables interaction and starts the focus loop, which subclasses may
 * override. FocusZoomAt records a zoom target, hides the first skinned mesh found behind it, and
 * restores that mesh when called with null.
 */
namespace Assets.Scripts
{
    using System.Collections;
    using Managers;
    using ScenarioManagerLibrary;
    using UnityEngine;

    public class PlayerAvatar : Avatar
    {
        public Camera PlayerCamera { get; private set; }

        protected bool IsFocusing = false;

        private RaycastHit[] _zoomHitTransforms;

        public bool InteractionEnabled { get; set; }

        public Transform ZoomTransform { get; protected set; }

        protected Quaternion _camInitialRotation;
        protected float _camLerpTime;

        protected bool _kinectMode;

        protected override void Awake()
        {
            base.Awake();
            PlayerCamera = GetComponentInChildren<Camera>();
            // Other players' cameras stay untagged, so they are never picked up as Camera.main.
            PlayerCamera.tag = !KarmaNetwork.IsConnected || gameObject.GetPhotonView().isMine
                ? "MainCamera"
                : "Untagged";
            _kinectMode = InterLevelData.KinectMode;
            _camInitialRotation = PlayerCamera.transform.localRotation;
        }

        protected override void Start()
        {
            base.Start();
        }

        protected override void OwnerStart()
        {
            base.OwnerStart();
            StartCoroutine(FocusLoopCoroutine());
            InteractionEnabled = true;
        }

        protected float CalculateFov(Transform target)
        {
            float difference2 = Vector3.Distance(target.position, Camera.main.transform.position);
            // Returns 2·atan(0.84/d) in degrees; for example, d = 0.84 gives atan(1) = 45°, so
            // 90°, and larger distances give narrower angles.
            return 2.0f * Mathf.Atan(0.84f / difference2) * 57.29578f;
        }

        protected virtual IEnumerator FocusLoopCoroutine()
        {
            yield return null;
        }

        public void FocusZoomAt(Transform t)
        {
            if (t != null)
            {
                // Casts 10 units from the target along world -Z, hitting only colliders on layer
                // 8.
                _zoomHitTransforms = Physics.RaycastAll(t.transform.position, Vector3.back, 10, (1 << 8));
                Debug.DrawRay(t.transform.position, Vector3.back * 10, Color.blue);
                if (_zoomHitTransforms.Length > 0)
                    _zoomHitTransforms[0].transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
            }
            else
            {
                // On a null target, re-enables the mesh hidden by the previous call and forgets
                // that hit.
                if (_zoomHitTransforms != null && _zoomHitTransforms.Length > 0)
                {
                    _zoomHitTransforms[0].transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;

                    _zoomHitTransforms = new RaycastHit[0];
                }
            }
            ZoomTransform = t;
            // Every call, with or without a target, resets the lerp time and raises IsFocusing.
            _camLerpTime = 0;
            IsFocusing = true;
        }
    }
}
