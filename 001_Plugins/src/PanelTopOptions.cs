using UnityEngine;
using UnityEngine.UI;

using Plugins.Scripts.UI.Mobile;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
/// <summary>
/// Inherits UIElement and adds no behavior of its own.
/// </summary>
public class PanelTopOptions : UIElement
{
    public PanelTopOptions()
    {

    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
