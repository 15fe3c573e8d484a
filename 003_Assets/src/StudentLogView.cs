/*
 * Shows one student's name and parameter log, collapsing runs of identical consecutive log lines
 * into a single line followed by a repeat count. The log Text is looked up by name across the
 * scene, while the name and title Texts are looked up among this view's children.
 */
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LocalizationNamespace;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class StudentLogView : Assets.Scripts.UI.UIElement
{
    Text _studentNameText;
    Text _studentLogText;
	GameObject _viewLabel;

    void Awake()
    {
        Type = PanelTypes.StudentLog;

        _studentNameText = transform.Find("Text_StudentName").GetComponent<Text>();
        // GameObject.Find searches the whole scene, not just this view's children.
        _studentLogText = GameObject.Find("Text_StudentLog").GetComponent<Text>();
        _viewLabel = transform.Find("Text_StudentLog_Label").gameObject;
		_viewLabel.GetComponent<Text>().text = Localizer.Instance.GetString(StringId.TEXT_STUDENTLOG_LABEL);
    }

    public void ShowStudent(Assets.Scripts.StudentAvatar studentAvatar)
    {
        _studentNameText.text = studentAvatar.Student.Name;
        _studentLogText.text = string.Empty;

        var logLines = studentAvatar.GetParamsLog();

        string lastElementText = string.Empty;
        var lastElementCount = 1;
        // Example with lines A, A, A: the first appends A, the second appends x2, and the third
        // strips the trailing x2 and appends x3, leaving A then x3.
        foreach (var paramText in logLines)
        {
            if (lastElementText != string.Empty && lastElementText == paramText)
            {
                var lastMatchText = "x" + ++lastElementCount + "\n";

                // Matches a count suffix at the very end of the text so it can be replaced by the
                // higher count.
                var lastMatch = Regex.Match(_studentLogText.text, "x[0-9]+\\n$");
                if (lastMatch.Success)
                {
                    _studentLogText.text = _studentLogText.text.Remove(lastMatch.Index);
                }
                _studentLogText.text += lastMatchText;
                                        
            }
            else
	    {
                // A different line restarts the count, so a later repeat of it begins again at x2.
                lastElementCount = 1;
                _studentLogText.text += paramText;
            }
            lastElementText = paramText;
        }
    }
}
