/*
 * Rebuilds the event palette from a list of actions and owns the description text that buttons
 * write into. UpdateEvents destroys the old buttons and creates one MobileEventButton per action,
 * with a numbered title and a cycled icon, recording each Button as it goes. UpdateLayout later
 * puts the buttons back in title order.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.UI.MobileUI;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class MobileEventView : MonoBehaviour
{
    private const string IconsPath = "Textures/UITextures/EventIcons/";
    public Transform EventHolder;
    public List<Button> EventButtons = new List<Button>();
    public Text DescriptionText;

    public void UpdateEvents(List<BaseAction> actionsForLessonType)
    {
        foreach (Transform child in EventHolder.transform)
        {
            Destroy(child.gameObject);
        }

        EventButtons.Clear();

        if (actionsForLessonType.Any())
        {
            // Only the first action is cast. If it is not a TeacherLecture, no buttons are
            // created, and its TimelineIcon picks the icon folder for every button.
            var lesson = actionsForLessonType.First() as TeacherLecture;
            if (lesson != null)
            {
                var icons = Assets.Scripts.KarmaResources.LoadAll<Sprite>(IconsPath + lesson.TimelineIcon);

                for (var i = 0; i < actionsForLessonType.Count; i++)
                {
                    var action = actionsForLessonType[i];
                    var eventGameObject =
                        Instantiate(
                            Assets.Scripts.KarmaResources.Load<GameObject>(
                                Assets.Scripts.PrefabType.MobileEventButton), EventHolder.transform);
                    var eventButton = eventGameObject.GetComponent<MobileEventButton>();
                    eventButton.Init(new FlowEntryLesson(action));
                    // Numbering is one-based, so the third action gets the lecture string followed
                    // by " 3".
                    eventButton.Title.text = Localizer.Instance.GetString(StringId.MISC_SHORT_TEXT_LECTURE) + " " +
                                             (i + 1);
                    // Icons repeat when there are fewer icons than actions: with 3 icons, actions
                    // 0 to 4 get icons 0, 1, 2, 0, 1.
                    eventButton.Icon.sprite = icons[i % icons.Count];

                    EventButtons.Add(eventButton.Button);
                }
            }
        }
    }

    public void SetDescription(string text)
    {
        DescriptionText.text = text;
    }

    public void UpdateLayout()
    {
        // Sorting compares the title text, not the numbers, so a title ending in 10 comes before
        // one ending in 2.
        var lessons = GetComponentsInChildren<MobileEventButton>().OrderBy(b => b.Title.text).ToList();
        for (var i = 0; i < lessons.Count; i++)
        {
            var lesson = lessons[i];
            lesson.transform.SetSiblingIndex(i);
        }
    }
}
