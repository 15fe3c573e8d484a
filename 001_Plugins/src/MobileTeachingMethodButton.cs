/*
 * Sets up a teaching-method button from a lesson entry and, when clicked, lists the matching
 * reward actions in the scene's MobileEventView. Init fills in the title, description and icon,
 * then collects the rewarding-settings actions whose runtime type equals the lesson action's type.
 * The click handler captures that list, passes it to the event view, clears the view's description
 * and highlights this button among all teaching-method buttons. Each button stores its own normal
 * and highlighted colors in Init, and SetButtonColors applies the clicked button's pair to every
 * button.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.UI.ScenarioSetup;
using UnityEngine;
using UnityEngine.UI;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.Common;
using PrefabType = Assets.Scripts.PrefabType;
using KarmaResources = Assets.Scripts.KarmaResources;
using Localizer = ScenarioManagerLibrary.LocalizationNamespace.Localizer;
using Object = UnityEngine.Object;

public class MobileTeachingMethodButton : MonoBehaviour
{
    public Image Icon;
    public Text TitleText;

    public string Title { get; set; }
    public string Desc { get; set; }
    public FlowEntryLesson Lesson { get; set; }
    public System.Type Lecturetype { get; set; }

    private Color NormalColor;
    private Color HighlightColor;

    public void Init(FlowEntryLesson entryLesson)
    {
        Lesson = entryLesson;

        Lecturetype = entryLesson.BaseAction.GetType();
        Title = Localizer.Instance.GetString(entryLesson.BaseAction.StringId);
        Desc = entryLesson.BaseAction.Text;
        // The lecture's TimelineIcon string is converted to a PrefabType to load the sprite; a
        // lesson action that is not a TeacherLecture throws at this cast.
        PrefabType icon = Util.GetEnum<PrefabType>(((TeacherLecture)entryLesson.BaseAction).TimelineIcon);
        Icon.sprite = KarmaResources.Load<Sprite>(icon);
        
        // Replaces any TitleText assigned in the inspector with the first Text found on this
        // object or its children.
        TitleText = GetComponentInChildren<Text>();
        if (TitleText != null)
        {
            TitleText.text = Title;
        }

        var actions = new List<BaseAction>();
        foreach (var action in InterLevelData.EditorGameState.Scenario.RewardingSettings.Actions)
        {
            // Exact type comparison, so actions of derived types are not collected.
            if (action.GetType() == entryLesson.BaseAction.GetType())
            {
                actions.Add(action);
            }
        }
        
        var button = GetComponent<Button>();
        if (button != null)
        {
            // Each Init call adds another listener to the same button.
            button.onClick.AddListener(() =>
            {
                var mobileEventView = Object.FindObjectOfType<MobileEventView>();
                mobileEventView.UpdateEvents(actions);
                SetButtonColors(button);
                mobileEventView.DescriptionText.text = string.Empty;

                LessonPlanPanel.PlayButtonClick(true);
            });

            // If the object has no Button, both colors stay at their defaults.
            var colorBlock = button.colors;
            NormalColor = colorBlock.normalColor;
            HighlightColor = colorBlock.highlightedColor;
        }
    }

    private void SetButtonColors(Button selectedButton)
    {
        var addLessonButtons = Object.FindObjectsOfType<MobileTeachingMethodButton>().ToList();
        foreach (var mobileTeachingButton in addLessonButtons)
        {
            // Every MobileTeachingMethodButton in the scene needs a Button component, or this loop
            // throws.
            var button = mobileTeachingButton.GetComponent<Button>();
            var colorBlock = button.colors;

            // The selected button's normal color becomes the highlight color, and every other
            // button goes back to the normal color.
            colorBlock.normalColor = selectedButton == button ? HighlightColor : NormalColor;
            button.colors = colorBlock;
        }
    }
}
