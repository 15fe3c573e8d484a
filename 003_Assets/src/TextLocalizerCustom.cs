/*
 * Builds a label at Start by filling a composite format string with localized pieces;
 * string.Format resolves each piece through ToString when it reaches that piece's placeholder.
 */
using System;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class TextLocalizerCustom : MonoBehaviour
{
    [SerializeField] private string FormattedString;

    /// <summary>
    /// Inspector-editable pair of a StringId enum name, matched case-sensitively, and optional
    /// format arguments passed to the localizer.
    /// </summary>
    [Serializable]
    private class FormattedStringId
    {
        [SerializeField] private string StringId;
        [SerializeField] private string[] Arguments;

        public override string ToString()
        {
            if (Arguments == null || Arguments.Length == 0)
            {
                return Localizer.Instance.GetString((StringId)Enum.Parse(typeof(StringId), StringId));
            }
            else
            {
                return Localizer.Instance.GetString((StringId)Enum.Parse(typeof(StringId), StringId), Arguments);
            }
        }
    }

    [SerializeField] private FormattedStringId[] StringIds;

    public Text Text;

    private void Start()
    {
        if (Text == null)
        {
            Text = GetComponent<Text>();
            if (Text == null)
            {
                return;
            }
        }

        // The array is passed as the params array, so {0} is StringIds[0]; e.g. "{0} ({1})" with
        // two entries gives both localized strings.
        Text.text = string.Format(FormattedString, StringIds);
    }
}
