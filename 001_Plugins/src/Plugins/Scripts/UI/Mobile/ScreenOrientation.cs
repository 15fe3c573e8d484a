/*
 * Switches the app to portrait while this component runs and back to landscape-left when it is
 * disabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Screen = UnityEngine.Screen;

namespace Plugins.Scripts.UI.Mobile
{
    public class ScreenOrientation : MonoBehaviour
    {
        void Start()
        {
            Vector2 res = new Vector2(Screen.currentResolution.height, Screen.currentResolution.width);

            StartCoroutine(SetScreenResolution());

            Screen.orientation = UnityEngine.ScreenOrientation.Portrait;

        }

        /// <summary>
        /// Leaves full screen, waits two frames, then goes full screen again with the captured
        /// width and height swapped, so 1920 by 1080 becomes 1080 by 1920.
        /// </summary>
        private IEnumerator SetScreenResolution()
        {
            Resolution r = Screen.currentResolution;
            Screen.fullScreen = false;
            yield return null;
            yield return null;
            Screen.SetResolution(r.height, r.width, true);
        }

        private void OnDisable()
        {
            Screen.orientation = UnityEngine.ScreenOrientation.LandscapeLeft;
            Screen.autorotateToLandscapeLeft = true;
        }
    }
}
