/*
 * Shows a spinner while a scenario loads. ASetupScenarioButton.LoadingStateChangeEvent switches
 * the object on or off. Start subscribes and then hides the object, and OnDestroy unsubscribes.
 * Each enable resets the spinner's rotation, and Update turns it one full turn per second by
 * lowering its z angle.
 */
using Plugins.Scripts.UI.Mobile;
using UnityEngine;

namespace UI.MobileUI
{
    public class MobileScenarioLoading : MonoBehaviour
    {
        [SerializeField]
        private Transform _spinner;

        private void Start()
        {
            ASetupScenarioButton.LoadingStateChangeEvent += StateChange;
            gameObject.SetActive(false);
        }

        private void StateChange(bool state)
        {
            gameObject.SetActive(state);
        }

        private void OnDestroy()
        {
            ASetupScenarioButton.LoadingStateChangeEvent -= StateChange;
        }

        private void OnEnable()
        {
            _spinner.localRotation = Quaternion.identity;
        }

        private void Update()
        {
            var posZ = _spinner.localEulerAngles;
            posZ.z -= Time.deltaTime * 360;
            _spinner.localEulerAngles = posZ;
        }
    }
}
