using Assets.Scripts.UI.ScenarioSetup;
using UnityEngine;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.UI;
using UnityEngine.UI;

/// <summary>
/// Has no behavior beyond UIElement; its lifecycle methods are empty.
/// </summary>
public class MobileMissionStack : UIElement
{
    public MobileMissionStack()
    {

    }

    private void Awake()
    {
    }
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
