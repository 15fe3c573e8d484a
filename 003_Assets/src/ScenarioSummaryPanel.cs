/*
 * Fills the summary panel's Description from the scenario description split on underscores,
 * prefixed with the bold readable scenario name.
 */
using System.Linq;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;
using Localizer = ScenarioManagerLibrary.LocalizationNamespace.Localizer;

public class ScenarioSummaryPanel : ScenarioDetailsPanel
{
    public override void SetPanelInformation()
    {
        base.SetPanelInformation();
        string description = InterLevelData.EditorGameState.Scenario.Description;
        string[] descriptionParts = description.Split('_');

        // Parts 1 and 2 are used, so the description needs at least three parts. Odd parts are
        // lower-cased with a capital first letter, and even parts lose their tabs; for example,
        // 'x_\nHI there_a\tb' gives 'Hi there' and then 'ab'.
        for (int i = 1; i < 3; ++i)
        {

            Description.text = i % 2 == 1 ? FirstCharToUpper((descriptionParts[i].TrimStart('\n')).ToLowerInvariant()) : descriptionParts[i].Replace("\t", string.Empty);
        }
        Description.text = "<b>" + InterLevelData.UnityGameState.Scenario.ReadableName + "</b>" + Description.text;
    }

    private string FirstCharToUpper(string input)
    {
        if (string.IsNullOrEmpty(input)) return input;

        char c = input.First();
        return c.ToString().ToUpper() + input.Substring(1);
    }
}
