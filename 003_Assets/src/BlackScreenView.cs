/*
 * Fades a full-screen black image in and then back out over a given time, then hides this panel's
 * game object. Flash starts one coroutine that runs the appear half and then the disappear half,
 * each getting half of the duration.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts.Managers;
using Assets.Scripts.UI;

using ScenarioManagerLibrary.LocalizationNamespace;

public class BlackScreenView : UIElement
{
    //==[Fields]=========================

    //==[Private Fields]=================
    private Image _blackImage;
	private Text _changingLayoutText;

    //==[Methods]=======================

    //==[Public Methods]=================   
    private void Awake()
    {
        Type = PanelTypes.Black;

        _blackImage = transform.Find("Image_Black").GetComponent<Image>();

		_changingLayoutText = transform.Find("Text_ChangeLayout").GetComponent<Text>();
		_changingLayoutText.text = Localizer.Instance.GetString(StringId.VrHelmetDetected);
		// A zero-duration cross-fade to alpha 0 hides the text at once.
		_changingLayoutText.CrossFadeAlpha(0, 0, false);
    }

    public void Flash(float duration)
    {
        StartCoroutine(FlashCoroutine(duration));
    }

    //==[Private Methods]================
    private IEnumerator FlashCoroutine(float duration)
    {
        // Yielding on each nested coroutine makes the fade-out wait for the fade-in; Flash(2)
        // gives one second each.
        yield return StartCoroutine(AppearCoroutine(duration / 2));
        yield return StartCoroutine(DisappearCoroutine(duration / 2));
    }

    private IEnumerator AppearCoroutine(float duration)
    {
        for (float t = 0.0f; t < duration; t += Time.deltaTime)
        {
            Color col = _blackImage.color;
            col.a = Mathf.Lerp(0.0f, 1.0f, t / duration);
            _blackImage.color = col;
            yield return null;
        }
    }

    private IEnumerator DisappearCoroutine(float duration)
    {
        // Counting t down from the duration makes the same Lerp run alpha from 1 toward 0.
        for (float t = duration; t > 0.0f; t -= Time.deltaTime)
        {
            Color col = _blackImage.color;
            col.a = Mathf.Lerp(0.0f, 1.0f, t / duration);
            _blackImage.color = col;
            yield return null;
        }

        // The panel is deactivated only once the fade-out has ended.
        gameObject.SetActive(false);
    }
}
