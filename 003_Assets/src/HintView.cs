/*
 * Hint panel that finds its label by name anywhere in the scene and shows localized hint text on
 * Awake. SetTextHintLabel replaces that text later.
 */
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;


public class HintView : UIElement
{
    GameObject textHintLabel;

    void Awake()
    {
        Type = PanelTypes.Hint;
        // GameObject.Find only finds active objects and returns the first one with this name.
        textHintLabel = GameObject.Find("Text_Hint_Label");
        SetTextHintLabel(Localizer.Instance.GetString(StringId.HintHint));
    }


	void Update () {
	}


    public void SetTextHintLabel(string newText)
    {
        textHintLabel.GetComponent<Text>().text = newText;
    }
}
