/*
 * Help panel that finds its label by name anywhere in the scene and shows localized help text on
 * Awake. SetTextHelpLabel replaces that text later.
 */
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;


public class HelpView : UIElement
{
    GameObject textHelpLabel;

    void Awake()
    {
        Type = PanelTypes.Help;
        // GameObject.Find only finds active objects and returns the first one with this name.
        textHelpLabel = GameObject.Find("Text_Help_Label");
        SetTextHelpLabel(Localizer.Instance.GetString(StringId.HelpHelp));
    }


    public void SetTextHelpLabel(string newText)
    {
        textHelpLabel.GetComponent<Text>().text = newText;
    }
}
