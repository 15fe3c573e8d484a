/*
 * Fills a scenario details panel with the current classroom layout. It takes the first classroom
 * visual and picks the layout state indexed by the scenario's ClassroomState. It then splits that
 * state's description into a bold heading and a body, and loads a matching sprite from Resources.
 * When no classroom visual exists, the panel keeps only what the base class set.
 */
using System.Linq;
using System.Text.RegularExpressions;
using ScenarioManagerLibrary.VisualsNamespace;
using UnityEngine;

public class ClassLayoutPanel : ScenarioDetailsPanel {
    public override void SetPanelInformation() {
        base.SetPanelInformation();

        ClassroomVisual classRoomVisual = InterLevelData.ScenarioManager.Visuals.ClassroomVisuals.FirstOrDefault();
        if (classRoomVisual != null) {
            var classLayout = classRoomVisual.ClassRoomStates[InterLevelData.EditorGameState.Scenario.ClassroomState];

            // Expects a heading and a body separated by '_'; any text after a second '_' is not
            // shown.
            string[] splitRows = classLayout.Description.Trim().Split('_');
            // Collapses each run of two or more CR/LF characters into a single line break, so
            // "A\r\n\r\nB" becomes "A\r\nB".
            string temp = Regex.Replace(splitRows[1], @"[\r\n]{2,}", "\r\n");
            Description.text = "<b>" + splitRows[0].Trim() + "</b>" + temp;

            string layoutName = null;
            switch (InterLevelData.EditorGameState.Scenario.ClassroomState) {
            case 1:
                layoutName = "ClassroomLayoutGroupWork";
                break;
            case 2:
                layoutName = "ClassroomLayoutUStyle";
                break;
            case 3:
                layoutName = "ClassroomLayoutOStyle";
                break;
            default:
                layoutName = "ClassroomLayoutClassic";
                break;
            }

            Image.sprite = Resources.Load<Sprite>("WebPlayerResources/" + layoutName);
        }
    }
}
