/*
 * Shows one classroom layout choice: SetLayout stores the state's Id and loads its sprite by
 * visual name, and SetActive toggles the highlight image that marks it as selected.
 */
using UnityEngine;
using UnityEngine.UI;
using ScenarioManagerLibrary.VisualsNamespace;
using Assets.Scripts;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.LectureFlowNamespace;

public class LayoutButton : MonoBehaviour
{
    public Image ClassroomVisual;
    public Image ActiveHighlight;

    /// <summary>
    /// Set only through SetLayout and used to find a button by classroom state Id.
    /// </summary>
    public int Id { get; private set; }

    public void SetLayout(ClassRoomState cs)
    {

        this.Id = cs.Id;
        this.ClassroomVisual.sprite = KarmaResources.Load<Sprite>(PrefabType.ClassroomStateVisual, cs.VisualName);
    }

    public void SetActive(bool b)
    {
        this.ActiveHighlight.enabled = b;
    }
}
