/*
 * Builds the mobile lesson timeline from the lecture flow in InterLevelData.EditorGameState. Init
 * destroys the existing element views and wraps each flow entry's first action and first trigger
 * in a FlowEntryLesson. It sorts those by trigger time and instantiates one element per entry
 * under the section holder for its lesson plan slot. UpdateFlow then sizes each element by
 * UnitLength and rewrites its trigger time as the summed durations of the entries before it in the
 * flow list. Start sets the timeline width, so UnitLength is zero until Start has run.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using UnityEngine.UI;
using PrefabType = Assets.Scripts.PrefabType;

public class MobileLessonFlowView : MonoBehaviour
{
    /// <summary>
    /// Static and shared by every instance: screen width divided by the canvas reference width, set
    /// in Start.
    /// </summary>
    public static float ScaleFactor;
    /// <summary>
    /// Timeline units spread across the holder width; UnitLength divides the width by this.
    /// </summary>
    public const float TimelineLength = 240f;

    public Transform LessonFlowElementHolder;
    public MobileLessonDropTrashHandler TrashHandler;
    public GameObject DragTint;

    /// <summary>
    /// Index 0, 1 and 2 hold the Introduction, Learning_TeachingProcess and
    /// MeasurementAndEvaluation elements respectively.
    /// </summary>
    public List<Transform> SectionHolders = new List<Transform>();
    /// <summary>
    /// Indexed in parallel with SectionHolders, so it needs at least as many entries.
    /// </summary>
    public List<MobileDropHelper> DropHelpers = new List<MobileDropHelper>();

    private bool _isHelpersEnabled;

    private float _timelineWidth;

    /// <summary>
    /// Pixels per timeline unit; for example a 960-wide timeline gives 960 / 240 = 4.
    /// </summary>
    public float UnitLength
    {
        get
        {
            return _timelineWidth / TimelineLength;
        }
    }

    public void Start()
    {
        var CanvasBg = GetComponentInParent<CanvasScaler>();
        var LessonFlowElementHolderRect = LessonFlowElementHolder.GetComponent<RectTransform>();

        // For example a 2160-wide screen over a 1080 reference gives 2, so this view is scaled to
        // 0.5 to offset the canvas scaling.
        ScaleFactor = Screen.width / CanvasBg.referenceResolution.x;
        // Removes a 12-unit inset from each side of the holder.
        _timelineWidth = LessonFlowElementHolderRect.rect.size.x - 2 * 12;
        transform.GetComponent<RectTransform>().localScale = Vector3.one / ScaleFactor;

        UpdateFlow();

        LessonFlowElementHolderRect.localScale = Vector3.one;
    }

    public void Init()
    {
        GetAllScenarioLessons();
    }

    private void GetAllScenarioLessons()
    {
        var lessonFlowElements = GetComponentsInChildren<MobileLessonFlowElement>().ToList();
        foreach (var lessonFlowElement in lessonFlowElements.Select(x => x.transform))
        {
            Destroy(lessonFlowElement.gameObject);
        }

        // With no editor state the old views are still removed, but no new ones are built.
        if (InterLevelData.EditorGameState == null)
        {
            return;
        }

        var lessons = new List<FlowEntryLesson>();
        foreach (var item in InterLevelData.EditorGameState.Scenario.Flow.LectureActions)
        {
            // Only the first action and first trigger of each entry are used, so an entry with an
            // empty Actions or Triggers list throws here.
            var lesson = new FlowEntryLesson(item.Actions[0], item.Triggers[0], item);
            lessons.Add(lesson);
        }

        // OrderBy is stable, so entries with equal times keep their flow-list order.
        var sortedItems = lessons.OrderBy(entry => entry.Trigger.Time);

        foreach (var item in sortedItems)
        {
            CreateLessonFlowElement(item);
        }

        UpdateFlow();
    }

    public void SetDropHelpers(bool state)
    {
        _isHelpersEnabled = state;
        UpdateHelpers();
    }

    private void UpdateHelpers()
    {
        for (int i = 0; i < SectionHolders.Count; i++)
        {
            DropHelpers[i].gameObject.SetActive(_isHelpersEnabled);
        }
    }

    public void UpdateFlow()
    {
        var flowElements = LessonFlowElementHolder.GetComponentsInChildren<MobileLessonFlowElement>();
        foreach (var lessonFlowElement in flowElements)
        {
            lessonFlowElement.UpdateView(UnitLength);

            // Finds this element's position by matching its BaseAction against each entry's first
            // action; a miss gives -1, Take(-1) yields nothing, and the time becomes 0.
            var index = InterLevelData.EditorGameState.Scenario.Flow.LectureActions
                .Select(x => x.Actions[0])
                .ToList()
                .IndexOf(lessonFlowElement.Lesson.BaseAction);

            // With durations 10, 20 and 30, the third entry starts at 10 + 20 = 30.
            lessonFlowElement.Lesson.Trigger.Time = 
                InterLevelData.EditorGameState.Scenario.Flow.LectureActions.Take(index)
                .Sum(tuple => tuple.Actions[0].Duration);
        }

        UpdateHelpers();
    }

    public void CreateLessonFlowElement(FlowEntryLesson flowEntryLesson, int insertIndex = -1)
    {
        var newMobileLessonFlowElement = Instantiate(KarmaResources.Load<GameObject>(PrefabType.MobileLectureFlowElement));

        // The cast throws if the action is not a TeacherLecture; the None slot and unlisted slots
        // leave the new element unparented.
        var action = (TeacherLecture)flowEntryLesson.BaseAction;
        switch (action.LessonPlanSlot)
        {
            case LessonPlanSlot.None:
                break;
            case LessonPlanSlot.Introduction:
                newMobileLessonFlowElement.transform.SetParent(SectionHolders[0]);
                break;
            case LessonPlanSlot.Learning_TeachingProcess:
                newMobileLessonFlowElement.transform.SetParent(SectionHolders[1]);
                break;
            case LessonPlanSlot.MeasurementAndEvaluation:
                newMobileLessonFlowElement.transform.SetParent(SectionHolders[2]);
                break;
            default:
                break;
        }

        newMobileLessonFlowElement.transform.SetSiblingIndex(insertIndex);

        var mobileLessonFlowElement = newMobileLessonFlowElement.GetComponent<MobileLessonFlowElement>();
        // Init runs only when the prefab carries a MobileLessonFlowElement.
        if (mobileLessonFlowElement != null)
        {
            mobileLessonFlowElement.Init(flowEntryLesson);
        }
    }

    /// <summary>
    /// Clears the scenario's flow data as well as the views; UpdateFlow is not called afterwards.
    /// </summary>
    public void ClearFlow()
    {
        InterLevelData.EditorGameState.Scenario.Flow.LectureActions.Clear();
        var lessonFlowElements = GetComponentsInChildren<MobileLessonFlowElement>().ToList();
        foreach (var lessonFlowElement in lessonFlowElements.Select(x => x.transform))
        {
            Destroy(lessonFlowElement.gameObject);
        }
    }
}
