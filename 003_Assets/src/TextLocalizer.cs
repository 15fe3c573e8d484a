/*
 * Fills a Text or TextMeshPro component once at Start with a string localized by enum name,
 * optionally wrapped in bold rich-text tags.
 */
using System;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TextLocalizer : MonoBehaviour
{
    public string StringIdName;
    public Text Text;

    private TextMeshProUGUI _meshProText;
    public bool IsBold;

    private void Start ()
    {
        // An assigned Text is used first; otherwise a Text component, then a TextMeshProUGUI, is
        // looked up, and with neither the component does nothing.
        if (Text == null)
        {
            Text = GetComponent<Text>();
            if (Text == null)
            {
                _meshProText = GetComponent<TextMeshProUGUI>();
                if (_meshProText == null)
                {
                    return;
                }
            }
        }

        // The enum name is parsed ignoring case; a name not in StringId throws.
        string text = Localizer.Instance.GetString((StringId)Enum.Parse(typeof(StringId), StringIdName, true));
        if (IsBold)
        {
            text = "<b>" + text + "</b>";
        }
        Debug.LogError(text);

        if (Text != null)
        {
            Text.text = text;
        }
        else if (_meshProText != null)
        {
            _meshProText.text = text;
        }
    }
}
