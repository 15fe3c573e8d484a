/*
 * At Start writes a string localized by case-insensitive enum name into a Text, putting Prefix
 * before it and Postfix after it when each is non-null.
 */
using System;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class TextLocalizerWithPostfixPrefix : MonoBehaviour
{
    public string StringIdName;
    public string Prefix;
    public string Postfix;
    public Text Text;

    private void Start()
    {
        // Uses the assigned Text or the one on this object; without either it returns without
        // localizing.
        if (Text == null)
        {
            Text = GetComponent<Text>();
            if (Text == null)
            {
                return;
            }
        }

        // An unknown name makes Enum.Parse throw.
        string text = Localizer.Instance.GetString((StringId)Enum.Parse(typeof(StringId), StringIdName, true));

        if (Prefix == null)
        {
            if (Postfix == null)
            {
                Text.text = text;
            }
            else
            {
                Text.text = text + Postfix;
            }
        }
        else
        {
            if (Postfix == null)
            {
                Text.text = Prefix + text;
            }
            else
            {
                Text.text = Prefix + text + Postfix;
            }
        }
    }
}
