/*
 * Shows one lesson on the timeline. Init sets its icon, localized name and a background colour
 * from its place in the panel's flow list. UpdateView sizes it by the action's duration and
 * replaces the title with that duration in seconds.
 */
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class MobileLessonFlowElement : MonoBehaviour
{
    public Image Icon;
    public Text Title;

    public FlowEntryLesson Lesson;


    public void Init(FlowEntryLesson lesson)
    {
        Lesson = lesson;
        if (Lesson != null)
        {
            var teacherLecture = Lesson.BaseAction as TeacherLecture;
            var prefabType = Util.GetEnum<PrefabType>(teacherLecture.TimelineIcon);

            Icon.sprite = KarmaResources.Load<Sprite>(prefabType);
            Title.text = Localizer.Instance.GetString(lesson.BaseAction.StringId);

            var panel = GetComponentInParent<LessonPlanPanel>();
            var image = GetComponent<Image>();

            if (image != null)
            {
                // The hue is the one-based position divided by the list size, so the 2nd of 4
                // entries gives 0.5; the last entry gives 1, which shows the same red as hue 0.
                var index = panel.GetFlowListIndex(Lesson) + 1;
                var color = (float) index / panel.FlowEntryList.Count;
                image.color = Color.HSVToRGB(color, 0.8f, 0.75f);
            }
        }

        // This skips the first Graphic found, which is the root's own when it has one. The child
        // graphics stop taking raycasts, so the pointer hits the root object that
        // MobileLessonDropHandler compares against.
        var graphics = GetComponentsInChildren<Graphic>().Skip(1);
        foreach (var graphic in graphics)
        {
            graphic.raycastTarget = false;
        }
    }

    public void UpdateView(float unitLength)
    {
        var rectTransform = GetComponent<RectTransform>();
        if (rectTransform != null)
        {
            // The width is duration times unitLength, so 90 and 2 give 180; the title is the
            // duration divided by 6, so 90 shows 15.
            rectTransform.sizeDelta = new Vector2(Lesson.BaseAction.Duration * unitLength, rectTransform.rect.size.y);
            rectTransform.transform.localScale = Vector3.one;
            Title.text = (Lesson.BaseAction.Duration / 6).ToString("N0") + " " +
                         Localizer.Instance.GetString(StringId.MISC_SEC);
        }
    }
}
