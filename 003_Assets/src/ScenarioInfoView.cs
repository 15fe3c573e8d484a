/*
 * Panel with tabs for a scenario description and the classroom's students. Awake selects the
 * description tab. Initialize stores the game state, passes the students from InterLevelData to
 * the student tab and builds the description from the scenario text. Tab presses go through
 * OnTabPressed to SetActiveTab, which switches the selected tab and scrolls back to the top.
 */
using System;
using System.Linq;

using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;

using ScenarioManagerLibrary;

using UnityEngine;
using UnityEngine.UI;

public class ScenarioInfoView: UIElement
{
    public GameState State { get; private set; }

    public RectTransform ContentHolder;
    public ScenarioInfoViewTab ActiveTab { get; set; }
    public Scrollbar VerticalScrollBar;

    [Header("Scenario Desc Content")]
    public GameObject ScenarioDescContentHolder;

    [Header("Student Info Content")]
    public ScenarioInfoStudentTabContent StudentInfoContent;

    [Header("Scenario Info Panel Tabs")]
    public ScenarioInfoViewTab ScenarioDescriptionTab;

    public void Awake()
    {
        Type = PanelTypes.ScenarioInfoPanel;
        SetActiveTab(ScenarioDescriptionTab);
    }

    public void Initialize(GameState gameState)
    {
        State = gameState;
        FillStudentInformation();
        FillScenarioInfoDescription();
    }

    private void FillStudentInformation()
    {
        StudentInfoContent.Initialize(InterLevelData.ScenarioEnvironment.Classroom.Students);
    }

    private void FillScenarioInfoDescription()
    {
        var scenarioDesc = State.Scenario.Description;
        // Part 0 is skipped, and after it odd parts are titles and even parts are body text. For
        // "x_GOALS_body_RULES_more", "GOALS" becomes the title "Goals", "body" is text, "RULES"
        // becomes "Rules" and "more" is text.
        var sepparateParts = scenarioDesc.Split('_');

        for ( var i = 1; i < sepparateParts.Count(); i++ )
        {
            var g = Instantiate(KarmaResources.Load<GameObject>(i % 2 == 1 ? PrefabType.ScenarioViewTitle : PrefabType.ScenarioViewText));
            var text = g.GetComponent<UnityEngine.UI.Text>();
            var rt = g.transform.GetComponent<RectTransform>();
            // An empty title part, for example from two underscores in a row, makes
            // FirstCharToUpper throw.
            text.text = i % 2 == 1 ? FirstCharToUpper(sepparateParts[i].TrimStart('\n').ToLowerInvariant()) : sepparateParts[i].Replace("\t", string.Empty);
            g.transform.SetParent(ScenarioDescContentHolder.transform);
            // The size is set from the text's preferred size, which the text has only after its
            // string is assigned above.
            rt.sizeDelta = new Vector2(text.preferredWidth, text.preferredHeight);
            rt.anchoredPosition = new Vector2(0.0f, 1.0f);
            g.transform.localScale = Vector3.one;
        }
    }

    private string FirstCharToUpper(string input)
    {
        if ( string.IsNullOrEmpty(input) )
            throw new ArgumentException("ARGH!");
        var first = input.First();
        return first.ToString().ToUpper() + input.Substring(1);
    }

    private void SetActiveTab(ScenarioInfoViewTab targetTab)
    {
        // when we have not initialised the view yet
        if ( ActiveTab != null )
            ActiveTab.IsSelected = false;
        ActiveTab = targetTab;
        ActiveTab.IsSelected = true;

        // The content and scrollbar are reset so each newly selected tab opens at the same
        // position.
        ContentHolder.anchoredPosition = Vector2.zero;
        VerticalScrollBar.value = 1;
    }

    public void OnTabPressed(ScenarioInfoViewTab selectedTab)
    {
        if ( ActiveTab == selectedTab )
            return;

        SetActiveTab(selectedTab);
    }
}
