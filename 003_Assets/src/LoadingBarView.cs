using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loading bar shown while a scenario loads: it fills over the minimum loading time.
/// </summary>
public class LoadingBarView : MonoBehaviour
{
    [SerializeField]
    private Image bar;

    public void StartLoadingBar(float minimumDuration)
    {
        gameObject.SetActive(true);
        StartCoroutine(Fill(minimumDuration));
    }

    private IEnumerator Fill(float duration)
    {
        // Real time, as the loading itself measures its minimum duration.
        float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - startTime < duration)
        {
            bar.fillAmount = (Time.realtimeSinceStartup - startTime) / duration;
            yield return null;
        }
        bar.fillAmount = 1f;
    }
}
