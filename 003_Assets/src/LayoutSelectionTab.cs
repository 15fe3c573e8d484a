/*
 * Lets the user pick the classroom's initial layout during scenario setup. Awake fills the
 * localized panel texts. The first OnTabOpened with an editor game state present finds the
 * classroom visual matching the environment's classroom and creates one LayoutButton for each of
 * its states, placing each in the next entry of LayoutContainers. Clicking a button, or being the
 * current initial state when it is created, runs SelectLayout. SelectLayout moves the highlight,
 * shows the state's description and writes the state's Id back as the classroom's InitialState.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.VisualsNamespace;
using UnityEngine;
using UnityEngine.UI;

public class LayoutSelectionTab : SetupTab
{
	public Text LayoutHolderTitle;
	public Text DescriptionHolderTitle;
	public Text LayoutDescriptionText;
    public Text DescriptionTitle;
	public List<RectTransform> LayoutContainers;

    /// <summary>
    /// The capacity is only an initial size; the number of buttons is bounded by the
    /// LayoutContainers count, since each button takes the container at its own index.
    /// </summary>
    private List<LayoutButton> _layoutButtons = new List<LayoutButton>(4);
    private LayoutButton _selected = null;
    /// <summary>
    /// Makes sure buttons are built only once; later openings keep the existing buttons and
    /// selection.
    /// </summary>
    private bool _initialized = false;
	// Use this for initialization
	public void Awake ()
	{
	    this.LayoutHolderTitle.text = Localizer.Instance.GetString(StringId.LayoutSelectorPanel_Title);
	    this.DescriptionHolderTitle.text = Localizer.Instance.GetString(StringId.LayoutSelectorPanel_Description);
	    this.LayoutDescriptionText.text = Localizer.Instance.GetString(StringId.SelectLayoutClassTab_Description);
    }

    public override void OnTabOpened()
    {
        base.OnTabOpened();
        TabDescriptionText.text = Localizer.Instance.GetString(StringId.Tutorial_You_can_Change_the_number_of_students_but_Make_sure_you_dont_add_more_students_than_seats_in_the_selected_classroom);
        if (InterLevelData.EditorGameState != null && !_initialized)
        {
            _initialized = true;
            // If no visual has a matching name, no buttons are created, yet _initialized stays
            // true, so later openings do not retry.
            var visual = InterLevelData.ScenarioManager.Visuals.ClassroomVisuals.FirstOrDefault(x => x.Name == InterLevelData.ScenarioEnvironment.Classroom.VisualName);
            if (visual != null)
            {
                this._layoutButtons.Clear();
                foreach (var cr in visual.ClassRoomStates)
                {
                    this.SetStuff(cr);
                }
            }
        }
    }

    public LayoutButton GetLayoutButton(int id)
    {
        foreach (var layout in _layoutButtons)
        {
            if (layout.Id == id)
            {
                return layout;
            }
        }

        return null;
    }

    private void SetStuff(ClassRoomState cs)
    {

        // The container is picked by how many buttons were already added, so the Nth state goes
        // into the Nth container; there must be at least as many containers as states.
        var layout = Instantiate(KarmaResources.Load<LayoutButton>(PrefabType.LayoutButton), this.LayoutContainers[this._layoutButtons.Count]);
		layout.gameObject.name = cs.Id.ToString();
        layout.name = cs.Id.ToString();
        layout.SetActive(false);
        layout.SetLayout(cs);
        layout.GetComponent<Button>().onClick.AddListener(() =>
        {
            this.SelectLayout(cs, layout);
        });
        // This runs before the Add below, so the initial state is highlighted as soon as its
        // button is built.
        if (cs.Id == InterLevelData.ScenarioEnvironment.Classroom.InitialState)
        {
            this.SelectLayout(cs, layout);
        }
        this._layoutButtons.Add(layout);

    }

    private void SelectLayout(ClassRoomState cs, LayoutButton lb)
    {
        if (_selected != null)
        {
            this._selected.SetActive(false);
        }
        this._selected = lb;
        this._selected.SetActive(true);
        // The description is expected as "Title_Text"; for example "Rows_Desks in rows" shows
        // title "Rows" and text "Desks in rows", and anything after a second underscore is not
        // shown.
        var values = cs.Description.Split('_');
        this.DescriptionTitle.text = values[0];
        this.LayoutDescriptionText.text = values[1];
        InterLevelData.ScenarioEnvironment.Classroom.InitialState = cs.Id;
    }

}
