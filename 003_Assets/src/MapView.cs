/*
 * Map panel that finds its label by name anywhere in the scene and shows localized map help on
 * Awake. SetTextMapLabel replaces that text later.
 */
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;


public class MapView : UIElement
{
    GameObject textMapLabel;

    void Awake()
    {
        Type = PanelTypes.Map;
        // GameObject.Find only finds active objects and returns the first one with this name.
        textMapLabel = GameObject.Find("Text_Map_Label");
        SetTextMapLabel(Localizer.Instance.GetString(StringId.MapHelp));
    }

    void Update()
    {
    }


    public void SetTextMapLabel(string newText)
    {
        textMapLabel.GetComponent<Text>().text = newText;
    }
}
