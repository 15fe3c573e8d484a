/*
 * Shows and edits the lesson plan as a drop target. Entries are grouped into drag zones by their
 * LessonPlanSlot. flowEntryViewList keeps every entry view in flow order, index-aligned with
 * Scenario.Flow.LectureActions, and each add, move or removal updates both lists at the same
 * index. RefreshList then recomputes start times, timeline bars, segment times, the total time and
 * the numbered activity list. GetAllScenarioLessons rebuilds everything from the scenario, OnDrop
 * inserts or moves entries, ShowLessonPlanOverview passes the per-slot actions to the overview,
 * and SaveLessonPlan writes the plan to a numbered XML file.
 */
using Assets.Scripts.UI;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LessonPlanView : MonoBehaviour, IDropHandler
{
    /// <summary>
    /// Pairs a lesson plan slot with the RectTransform holding its entry views; the child order of
    /// dragZone is the visual order, and OnDrop hit-tests the parent of dragZone.
    /// </summary>
    [Serializable]
    public struct DragSlot
    {
        public LessonPlanSlot slot;
        public RectTransform dragZone;
    }

    /// <summary>
    /// Flow order: OnDrop takes an index in this list as the index in LectureActions, so the two
    /// must stay aligned.
    /// </summary>
    private List<FlowEntryLessonView> flowEntryViewList;
    /// <summary>
    /// One timeline bar per entry view at the same index; RefreshList grows or shrinks this list to
    /// match.
    /// </summary>
    private List<FlowEntryTimelineView> flowEntryTimelineItemsList;

    public LessonPlanOverviewView planOverview;

    public Text MainFlowTitle;
    public Text EmptyFlowText;
    public Text TotalLessonTimeText;
    public Color TotalLessonTimeNormalColor;
    public Color TotalLessonTimeOverflowColor;

    public GameObject _scrollViewContent;
    public Text _timeHeader;
    public Text _subjectHeader;

    public FlowEntryTimelineView timelineItem;
    public Transform timelineItemsParent;

    public InputField standardsText;
    public Text gainsText;
    public InputField materialsText;
    public Text lessonPlanActivitiesText;

    public DragSlot[] dragSlots;
    public Text[] dragZoneTimeTexts;

    /// <summary>
    /// Set only when a drop lands on empty space inside a zone; after every drop it picks which
    /// segment time text to refresh.
    /// </summary>
    private int dragZoneIndex;

    void Awake()
    {
        MainFlowTitle.text = Localizer.Instance.GetString(StringId.LessonPlanText);
        EmptyFlowText.text = Localizer.Instance.GetString(StringId.EmptyLessonMessage);
    }
    
    // Initialize Flow Entry panel when entering scenario
    public void Init()
    {
        // Both lists start empty, so the next RefreshList instantiates a fresh timeline bar for
        // every entry.
        flowEntryViewList = new List<FlowEntryLessonView>();
        flowEntryTimelineItemsList = new List<FlowEntryTimelineView>();

        // Destroy only takes effect at the end of the frame, so the old entries are detached first
        // to keep them out of childCount.
        foreach (var dragSlot in dragSlots)
        {
            // Iterates backwards because detaching a child shifts the indices of the children
            // after it.
            for (int c = dragSlot.dragZone.childCount - 1; c >= 0; c--)
            {
                Transform dragger = dragSlot.dragZone.GetChild(c);
                dragger.SetParent(null);
                Destroy(dragger.gameObject);
            }
        }

        // The old bars are only destroyed, not tracked, because the list was just replaced.
        foreach (Transform child in timelineItemsParent)
        {
            Destroy(child.gameObject);
        }

        _timeHeader.text = Localizer.Instance.GetString(StringId.Time);
        _subjectHeader.text = Localizer.Instance.GetString(StringId.Subject);
    }

    /// Retrieve all FlowEntries from InterLevelData to be displayed
    public void GetAllScenarioLessons()
    {
        // Without editor state it returns before Init, so the current views stay as they are.
        if (InterLevelData.EditorGameState == null)
        {
            return;
        }

        Init();

        List<FlowEntryLesson> flowEntriesLessonsList = new List<FlowEntryLesson>();
        foreach (var action in InterLevelData.EditorGameState.Scenario.Flow.LectureActions)
        {
            // Only the first action and first trigger of each tuple are used; a tuple with an
            // empty list throws here.
            FlowEntryLesson newEntry = new FlowEntryLesson(action.Actions[0], action.Triggers[0], action);
            flowEntriesLessonsList.Add(newEntry);
        }
        flowEntriesLessonsList.OrderBy(entry => entry.Trigger.Time);
        
        for (int i = 0; i < flowEntriesLessonsList.Count; i++)
        {
            // The action must be a TeacherLecture; its LessonPlanSlot picks the zone, and the
            // first dragSlots entry with that slot is used.
            LessonPlanSlot slot = ((TeacherLecture)flowEntriesLessonsList[i].BaseAction).LessonPlanSlot;

            DragSlot? dragSlot = null;
            foreach (var x in dragSlots)
            {
                if (x.slot == slot)
                {
                    dragSlot = x;
                    break;
                }
            }
            if (dragSlot == null)
            {
                Debug.LogError("No slot (var dragSlots) assigned to " + slot);
                continue;
            }
            
            // Appends: the flow index is the current list count, and the sibling index is the
            // zone's child count, placing the view at the end of its zone.
            CreateFlowEntryLessonView(flowEntriesLessonsList[i], flowEntryViewList.Count, dragSlot.Value.dragZone.childCount, dragSlot.Value.dragZone);
        }

        if(flowEntriesLessonsList.Count == 0)
        {
            EmptyFlowText.gameObject.SetActive(true);
        }
        else
        {
            EmptyFlowText.gameObject.SetActive(false);
        }
        
        RefreshList();
    }

    public void ShowLessonPlanOverview()
    {
        // One array per drag slot, filled in sibling order; every child of a zone must carry a
        // FlowEntryLessonView.
        var actionsBySlot = new BaseAction[dragSlots.Length][];
        for (int i = 0; i < actionsBySlot.Length; i++)
        {
            actionsBySlot[i] = new BaseAction[dragSlots[i].dragZone.childCount];
            for (int j = 0; j < actionsBySlot[i].Length; j++)
            {
                actionsBySlot[i][j] = dragSlots[i].dragZone.GetChild(j).GetComponent<FlowEntryLessonView>().FlowEntryLesson.BaseAction;
            }
        }

        planOverview.ShowOverview(standardsText.text, lessonPlanActivitiesText.text, gainsText.text, materialsText.text, actionsBySlot);
    }

    public void OnDrop(PointerEventData eventData)
    {
        // Nothing is done when no drag is in progress.
        GameObject draggableItem = DragHandler.ItemBeingDragged;

        if (!draggableItem)
            return;

        //Retrieve the hovered item with FlowEntryLesson entry component
        GameObject hoverItem = eventData.hovered.FirstOrDefault(item => item.GetComponent<FlowEntryLessonView>() != null);

        // Takes the first hovered object that has a FlowEntryLessonView, if there is one.
        FlowEntryLessonView hoverFlowEntryLesson = null;
        if (hoverItem != null)
        {
            hoverFlowEntryLesson = hoverItem.GetComponent<FlowEntryLessonView>();
        }

        int destinationIndexInFlow = 0;
        int siblingIndex = 0;
        DragSlot? foundSlot = null;

        //check if we are dropping the item on FlowEntryLesson element
        if (hoverFlowEntryLesson != null)
        {
            // Dropping onto an entry takes over its sibling index and its flow index, and the zone
            // is the one whose dragZone is that entry's parent.
            siblingIndex = hoverItem.transform.GetSiblingIndex();
            destinationIndexInFlow = flowEntryViewList.IndexOf(hoverFlowEntryLesson);
                
            var parent = hoverItem.transform.parent;
            foreach (DragSlot x in dragSlots)
            {
                if (x.dragZone == parent)
                {
                    foundSlot = x;
                    break;
                }
            }
        }
        else
        {
            // if we're here this means we're hovering on empty space (most likely the "empty lesson plan text"
            // try to find out if we're hovering within a dragZone window, and if we are, calculate destinationIndexInFlow based off possible predecessors

            for (int i = 0; i < dragSlots.Length; i++)
            {
                // Tests the pointer against the zone's parent rect while summing the child counts
                // of earlier zones. For example, with zones holding 2 and 3 entries, a drop on
                // empty space in the third zone gives flow index 5 and sibling 0, the top of that
                // zone.
                var dragger = dragSlots[i].dragZone;
                if (RectTransformUtility.RectangleContainsScreenPoint(dragger.parent.GetComponent<RectTransform>(), eventData.position, Camera.main))
                {
                    foundSlot = dragSlots[i];
                    dragZoneIndex = i;
                    break;
                }
                destinationIndexInFlow += dragSlots[i].dragZone.childCount;
            }

            if (foundSlot == null)
            {
                // not hovering within any drag zone window
                return;
            }
        }

        // A palette button makes a new entry from a clone of its action, and the tuple built for
        // it is inserted into LectureActions at the same index as its view.
        if (draggableItem.GetComponent<MethodParameterButtonView>())
        {
            Assets.Scripts.UI.ScenarioSetup.FlowEntryLesson newFlowEntry = CreateFlowEntryLesson(draggableItem.GetComponent<MethodParameterButtonView>().FlowEntryLesson.BaseAction, destinationIndexInFlow, siblingIndex, foundSlot.Value);
            TriggerActionsTuple triggerActionsTuple = CreateTriggerActionsTuple(newFlowEntry);
            
            InterLevelData.EditorGameState.Scenario.Flow.LectureActions.Insert(destinationIndexInFlow, triggerActionsTuple);
        }
        else if (draggableItem.GetComponent<FlowEntryLessonView>())
        {
            // Moving an existing entry reassigns its action to the target zone's slot.
            FlowEntryLessonView flowEntryLessonToMove = draggableItem.GetComponent<FlowEntryLessonView>();

            ((TeacherLecture)flowEntryLessonToMove.FlowEntryLesson.BaseAction).LessonPlanSlot = foundSlot.Value.slot;

            int sourceIndexInFlow = flowEntryViewList.IndexOf(flowEntryLessonToMove);

            if (hoverFlowEntryLesson != null)
            {
                bool isSameParent = draggableItem.transform.parent == hoverFlowEntryLesson.transform.parent;
                // When moving down within the same zone, the destination is bumped by one so the
                // item lands after the hovered entry; the sibling index placement below agrees
                // with this.
                if (isSameParent && destinationIndexInFlow > sourceIndexInFlow)
                {
                    destinationIndexInFlow += 1;
                }
            }
            
            // Insert first, then remove the old copy, shifting the source index when the insert
            // came before it. For example, with [A,B,C], moving C onto A inserts at 0 to give
            // [C,A,B,C]; the source index 2 becomes 3, and removing it leaves [C,A,B].
            flowEntryViewList.Insert(destinationIndexInFlow, flowEntryLessonToMove);
            if (sourceIndexInFlow >= destinationIndexInFlow)
            {
                sourceIndexInFlow += 1;
            }

            flowEntryViewList.RemoveAt(sourceIndexInFlow);

            // Reparenting comes before SetSiblingIndex so the index applies within the target
            // zone.
            draggableItem.transform.SetParent(foundSlot.Value.dragZone);
            draggableItem.transform.SetSiblingIndex(siblingIndex);
            
            // The same insert and remove indices are applied to LectureActions, keeping it aligned
            // with flowEntryViewList.
            InterLevelData.EditorGameState.Scenario.Flow.LectureActions.Insert(destinationIndexInFlow, flowEntryLessonToMove.FlowEntryLesson.TriggerActionsTuple);
            InterLevelData.EditorGameState.Scenario.Flow.LectureActions.RemoveAt(sourceIndexInFlow);

            RefreshList();
        }

        // Refreshes one segment text using the field dragZoneIndex; the parameter of
        // SetSegmentTimeText shadows that field.
        SetSegmentTimeText(dragZoneIndex);
        
        Assets.Scripts.PlayButtonSound.PlaySound1Static();
        EmptyFlowText.gameObject.SetActive(false);
    }

    public void SetSegmentTimeText(int dragZoneIndex)
    {
        // The segment time is passed to the localized template as a string.
        dragZoneTimeTexts[dragZoneIndex].text = Localizer.Instance.GetString(StringId.LessonSegementTime, CalculateSegmentTime(dragSlots[dragZoneIndex].dragZone).ToString());
    }
    
    /// <summary>
    /// Matches the exact runtime type, not subclasses, and returns the earliest entry in flow
    /// order, or null if there is none.
    /// </summary>
    public FlowEntryLessonView GetFirstActionOfType<T>() where T : BaseAction
    {
        for (int i = 0; i < flowEntryViewList.Count; i++)
        {
            if (flowEntryViewList[i].FlowEntryLesson.BaseAction.GetType() == typeof(T))
            {
                return flowEntryViewList[i];
            }
        }
        return null;
    }

    private FlowEntryLesson CreateFlowEntryLesson(BaseAction action, int indexToInsert, int siblingIndex, DragSlot droppedSlot)
    {
        // Each new entry gets a new TimeTrigger, and the cloned action is the one given the drop
        // slot, so the palette's action is not modified.
        TimeTrigger newTrigger = new TimeTrigger();
        BaseAction clonedAction = action.Clone();
        ((TeacherLecture)clonedAction).LessonPlanSlot = droppedSlot.slot;
        FlowEntryLesson flowEntryLesson = new FlowEntryLesson(clonedAction, newTrigger);
        
        CreateFlowEntryLessonView(flowEntryLesson, indexToInsert, siblingIndex, droppedSlot.dragZone);
        return flowEntryLesson;
    }

    private void CreateFlowEntryLessonView(FlowEntryLesson entry, int indexToInsert, int siblingIndex, Transform parent)
    {
        GameObject _newFlowEntryLesson = Instantiate(Assets.Scripts.KarmaResources.Load<GameObject>(Assets.Scripts.PrefabType.FlowEntry), parent);
        FlowEntryLessonView _newFlowEntryLessonView = _newFlowEntryLesson.GetComponent<FlowEntryLessonView>();
        // Any Changed event from an entry recomputes every start time and total.
        _newFlowEntryLessonView.Changed += RefreshList;
        _newFlowEntryLessonView.Init(entry);
        _newFlowEntryLessonView.SetViewElement();
        _newFlowEntryLessonView.CloseButton.onClick.AddListener(() =>
        {
            // The tuple is removed from the scenario flow only when one was linked to this entry.
            if (_newFlowEntryLessonView.FlowEntryLesson.TriggerActionsTuple != null)
            {
                InterLevelData.EditorGameState.Scenario.Flow.LectureActions.Remove(_newFlowEntryLessonView.FlowEntryLesson.TriggerActionsTuple);
            }

            flowEntryViewList.Remove(_newFlowEntryLessonView);

            // Destroys the view when it is found under the scroll view content.
            var children = _scrollViewContent.GetComponentsInChildren<RectTransform>();
            foreach (var child in children)
            {
                if (child == _newFlowEntryLessonView.transform)
                {
                    Destroy(child.gameObject);
                }
            }

            // Detaching removes the view from its zone right away, so the RefreshList below
            // computes segment times without it, even though Destroy only completes at the end of
            // the frame.
            _newFlowEntryLessonView.transform.SetParent(null);

            if (flowEntryViewList.Count == 0)
            {
                EmptyFlowText.gameObject.SetActive(true);
            }

            RefreshList();
        });

        // The sibling index is set after Init; the list insert must precede RefreshList so the new
        // entry gets a timeline bar and a start time.
        _newFlowEntryLesson.transform.SetSiblingIndex(siblingIndex);
        flowEntryViewList.Insert(indexToInsert, _newFlowEntryLessonView);
        RefreshList();

    }

    private TriggerActionsTuple CreateTriggerActionsTuple(FlowEntryLesson entry)
    {
        // Builds a single action-trigger pair named after the action.
        var trigger = new TriggerActionsTuple();

        trigger.Actions.Add(entry.BaseAction);
        trigger.Triggers.Add(entry.Trigger);
        trigger.Name = entry.BaseAction.Name;

        // The link back lets the close button and moves find this tuple in LectureActions.
        entry.TriggerActionsTuple = trigger;

        return trigger;
    }

    // Visually display FlowEntries
    private void RefreshList()
    {
        // Each drag zone's segment text is refreshed before the flow is re-timed.
        for (int i = 0; i < dragSlots.Length; i++)
        {
            SetSegmentTimeText(i);
        }

        if (flowEntryTimelineItemsList.Count < flowEntryViewList.Count)
        {
            // Adds bars until the two lists have the same count; the else branch destroys extras
            // from the end.
            for(int i = flowEntryTimelineItemsList.Count; i < flowEntryViewList.Count; i++)
            {
                FlowEntryTimelineView flowEntryTimelineView = Instantiate(timelineItem, timelineItemsParent, false);
                flowEntryTimelineItemsList.Add(flowEntryTimelineView);
            }


        }else if (flowEntryTimelineItemsList.Count > flowEntryViewList.Count)
        {
            for (int i = flowEntryTimelineItemsList.Count - 1; i >= flowEntryViewList.Count; i--)
            {
                Destroy(flowEntryTimelineItemsList[i].gameObject);
                flowEntryTimelineItemsList.RemoveAt(i);
            }
        }


        int totalTime = 0;
        for (int i = 0; i < flowEntryViewList.Count; i++)
        {
            // Start times are chained. For example, durations 120, 60 and 90 give start times 0,
            // 120 and 180.
            if (i == 0)
            {
                flowEntryViewList[0].Time = 0;
            }
            else
            {
                flowEntryViewList[i].Time = flowEntryViewList[i - 1].Time + flowEntryViewList[i - 1].Duration;
            }
            flowEntryViewList[i].SetViewElement();
            CheckLessonEnoughTime(flowEntryViewList[i]);

            // The timeline spans 240 time units. For example, Time 180 with Duration 120 gives a
            // start of 0.75 and an end of 1.25, clamped to 1; an entry starting at 240 or later is
            // hidden.
            float relativeStartTime = (flowEntryViewList[i].Time / (60.0f * 4.0f));
            float relativeEndTime = relativeStartTime + (flowEntryViewList[i].Duration / (60.0f * 4.0f));

            if (relativeStartTime >= 1.0f)
            {
                flowEntryTimelineItemsList[i].gameObject.SetActive(false);
            }
            else
            {
                flowEntryTimelineItemsList[i].gameObject.SetActive(true);
                flowEntryTimelineItemsList[i].Resize(relativeStartTime, Mathf.Min(1.0f, relativeEndTime));
                flowEntryTimelineItemsList[i].SetContent((TeacherLecture)flowEntryViewList[i].FlowEntryLesson.BaseAction);
            }
            // Each entry adds Duration/6 truncated to an int; for example, 100 adds 16.
            totalTime += (int)(flowEntryViewList[i].Duration / 6);
        }

        // Above 40 the total is shown in the overflow colour, and 40 is also passed as the second
        // format argument below.
        if (totalTime > 40)
        {
            TotalLessonTimeText.color = TotalLessonTimeOverflowColor;
        }
        else
        {
            TotalLessonTimeText.color = TotalLessonTimeNormalColor;
        }

        TotalLessonTimeText.text = Localizer.Instance.GetString(StringId.TotalLessonPlanTimeText, totalTime, 40);

        string lessonPlanString = string.Empty;

        // Builds one line per entry, such as "1. <localized action name>", in flow order.
        for (int i = 0; i < flowEntryViewList.Count; i++)
        {
            lessonPlanString += $"{i + 1}. {Localizer.Instance.GetString(flowEntryViewList[i].FlowEntryLesson.BaseAction.StringId)}\n";
        }

        lessonPlanActivitiesText.text = lessonPlanString;
    }

    private void CheckLessonEnoughTime(FlowEntryLessonView lessonView)
    {
        // FinishTime is truncated to an int before it is compared with MaxGameTime, so an entry
        // ending after the game time is flagged.
        if ((int)lessonView.FinishTime > InterLevelData.EditorGameState.MaxGameTime)
        {
            lessonView.ShowTimeFailed();
        }
        else
        {
            lessonView.ShowTimeEnable();
        }
    }

    private float CalculateSegmentTime(RectTransform dragZone)
    {
        float time = 0;
        // Sums Duration/6 over the zone's children; every child must carry a FlowEntryLessonView.
        for (int i = 0; i < dragZone.childCount; i++)
        {
            time += (dragZone.GetChild(i).GetComponent<FlowEntryLessonView>().Duration / 6);
        }

        return time;
    }

    #region Save LessonPlan
    public void SaveLessonPlan()
    {

        const string PREDIFINED = "Predefined";

        string lessonPlanPath = null;
        // The path is relative to the working directory: Predefined/<scenario name>.
        string lessonPlanDirectory = Path.Combine(PREDIFINED, InterLevelData.EditorGameState.Scenario.Name);

        if (!Directory.Exists(PREDIFINED))
        {
            Directory.CreateDirectory(PREDIFINED);
        }
        if (!Directory.Exists(lessonPlanDirectory))
        {
            Directory.CreateDirectory(lessonPlanDirectory);
        }

        // Picks the first name from 0.xml to 49.xml that does not exist yet; if all 50 exist, the
        // path is left at 49.xml.
        for (int i = 0; i < 50; i++)
        {
            lessonPlanPath = Path.Combine(lessonPlanDirectory, $"{i}.xml");
            if (!File.Exists(lessonPlanPath))
            {
                break;
            }
        }

        KarmaUtils.SaveLessonPlan(InterLevelData.EditorGameState, lessonPlanPath);
    }
    #endregion
}
