/*
 * Asks the server whether the demo may still be played, waiting 300 real seconds between checks. A
 * reply whose Playable field is false, or repeated 404 errors, runs Terminate, which shows the
 * localized end-of-demo popup, waits 30 real seconds and quits the application.
 */
using System;
using System.Collections;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

public class DemoPlayabilityChecker : MonoBehaviour {

    private void Awake()
    {
    }

    private static IEnumerator CheckPlayable()
    {
        var error404Count = 0;
        var nextCheckDelay = 300f;

        // Two frames pass before the first query.
        yield return null;
        yield return null;

        while (true)
        {
            var isPlayableQuery = ApiManager.IsPlayable();

            yield return isPlayableQuery;

            if (string.IsNullOrEmpty(isPlayableQuery.error))
            {
                PlayableHolder playable;
                try
                {
                    playable = LitJson.JsonMapper.ToObject<PlayableHolder>(isPlayableQuery.text);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    playable = null;
                }

                // A reply that fails to parse leaves playable null and is treated like a
                // still-playable result.
                if (playable != null && playable.Playable == false)
                {
                    yield return Terminate();
                }
            }
            else
            {
                Debug.LogError("Error fetching playable status : [" + isPlayableQuery.error + "]");
                // The 404 count is never reset, so three 404 replies in total end the demo; the
                // first two shorten the next wait to 30 seconds, while other errors keep 300.
                if (isPlayableQuery.error.Contains("404"))
                {
                    if (++error404Count >= 3)
                    {
                        yield return Terminate();
                    }
                    else
                    {
                        nextCheckDelay = 30;
                    }
                }
            }

            yield return new WaitForSecondsRealtime(nextCheckDelay);
            // Any shortened wait applies once, then the interval returns to 300 seconds.
            nextCheckDelay = 300;
        }
    }

    [Serializable]
    private class PlayableHolder
    {
        public bool Playable { get; set; }
    }

    private static IEnumerator Terminate()
    {
        KarmaUtils.ShowPopup(Localizer.Instance.GetString(StringId.GooglePlayDemoEnd), Localizer.Instance.GetString(StringId.GooglePlayDemoEndDescription), Localizer.Instance.GetString(StringId.Ok));
        yield return new WaitForSecondsRealtime(30);
        Debug.Log("END OF DEMO");
        Application.Quit();
    }
}
