/*
 * Accepts drops onto one lesson plan slot and keeps the scenario's LectureActions in step with the
 * slots on screen. A dropped palette button is cloned into a new entry, with its own view, trigger
 * and tuple, inserted at the matching place in the whole flow. A dropped flow element is moved
 * into this slot instead. Either way, SetScenarioFlow then rebuilds LectureActions from the start,
 * mid and end sections, so the order on screen becomes the scenario's order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.UI.MobileUI;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using Scripts.Utils;
using UnityEngine.EventSystems;
using TriggerActionsTuple = ScenarioManagerLibrary.LectureFlowNamespace.TriggerActionsTuple;

public class MobileLessonDropHandler : MobileDropHandler
{
    /// <summary>
    /// The slot this handler stands for; GetMainInsertIndex and every entry it creates or moves
    /// depend on it.
    /// </summary>
    public LessonPlanSlot LessonPlanSlot;

    public int ElementCount
    {
        get { return GetComponentsInChildren<MobileLessonFlowElement>().Length; }
    }

    public override void OnDrop(PointerEventData eventData)
    {
        if (MobileDragHandler.DragedGameObject == null)
        {
            return;
        }

        var eventButton = MobileDragHandler.DragedGameObject.GetComponent<MobileEventButton>();
        var insertIndex = GetInsertIndex(eventData);
        // This is captured before CanAddNewEvent, which may shorten the palette action's duration,
        // so the palette value can be put back afterwards.
        var paletteDuration = eventButton != null ? eventButton.EntryLesson.BaseAction.Duration : default;

        if (eventButton != null && CanAddNewEvent(eventButton.EntryLesson.BaseAction))
        {
            var mainInsertIndex = GetMainInsertIndex(eventData);

            // The clone is made after CanAddNewEvent, so it keeps any shortened duration while the
            // palette action gets its old value back on the next line.
            var lesson = CreateFlowEntryLesson(eventButton.EntryLesson.BaseAction, insertIndex);
            eventButton.EntryLesson.BaseAction.Duration = paletteDuration;
            // Gives the clone its own Id, which the trash handler matches on when removing its
            // tuple.
            lesson.BaseAction.Id = Guid.NewGuid();

            // The start time is the sum of the first-action durations of the tuples before the
            // insert point; for example, durations 60 and 90 with mainInsertIndex 2 give 150.
            lesson.Trigger.Time = InterLevelData.EditorGameState.Scenario.Flow.LectureActions.Take(mainInsertIndex)
                .Sum(tuple => tuple.Actions[0].Duration);
            var triggerActionsTuple = CreateTriggerActionsTuple(lesson);
            InterLevelData.EditorGameState.Scenario.Flow.LectureActions.Insert(mainInsertIndex, triggerActionsTuple);
        }

        var newLessonFlowElement = MobileDragHandler.DragedGameObject.GetComponent<MobileLessonFlowElement>();
        if (newLessonFlowElement != null)
        {
            ChangeLessonFlowSlot(newLessonFlowElement, insertIndex);
        }

        SetScenarioFlow();
        LessonPlanPanel.PlayButtonClick(true);
    }

    private void SetScenarioFlow()
    {
        var mainLayout = GetComponentInParent<MobileLessonFlowView>().transform;
        var start = mainLayout.Find("StartSection");
        var mid = mainLayout.Find("MidSection");
        var end = mainLayout.Find("EndSection");

        var dropHandlers = FindObjectsOfType<MobileLessonDropHandler>();

        var actions = new List<TriggerActionsTuple>();
        actions.Clear();

        // Loopar igenom befintliga droppar i layouten och skapa en ny lista med LectureActions där alla ska vara i sin origionella ordning förutom de som får en ny plats
        for (var i = 0; i < dropHandlers.Length; i++)
        {
            // The loop index, not the handler found, picks the section: 0 reads StartSection, 1
            // MidSection and 2 EndSection. With three handlers, each section is read once in that
            // order, and the sibling order inside each section becomes the flow order.
            if (i == 0)
            {
                for (var j = 0; j < start.transform.childCount; j++)
                {
                    if (start.transform.GetChild(j).GetComponent<MobileLessonFlowElement>() != null)
                    {
                        actions.Add(start.transform.GetChild(j).GetComponent<MobileLessonFlowElement>().Lesson
                            .TriggerActionsTuple);
                    }
                }
            }
            else if (i == 1)
            {
                for (var j = 0; j < mid.transform.childCount; j++)
                {
                    if (mid.transform.GetChild(j).GetComponent<MobileLessonFlowElement>()
                        != null)
                    {
                        actions.Add(mid.transform.GetChild(j).GetComponent<MobileLessonFlowElement>().Lesson
                            .TriggerActionsTuple);
                    }
                }
            }
            else if (i == 2)
            {
                for (var j = 0; j < end.transform.childCount; j++)
                {
                    if (end.transform.GetChild(j).GetComponent<MobileLessonFlowElement>() !=
                        null)
                    {
                        actions.Add(end.transform.GetChild(j).GetComponent<MobileLessonFlowElement>().Lesson
                            .TriggerActionsTuple);
                    }
                }
            }
        }

        InterLevelData.EditorGameState.Scenario.Flow.LectureActions = actions;
        mainLayout.GetComponent<MobileLessonFlowView>().UpdateFlow();
    }

    private bool CanAddNewEvent(BaseAction baseAction)
    {
        // Remaining time is TimelineLength minus the first-action durations of all tuples. From 12
        // up to just under 30, the action is shortened to fit, so 20 left sets its duration to 20.
        // Below 12, the drop is refused with a message, and at 30 or more the duration is kept.
        var possibleAmountTime = MobileLessonFlowView.TimelineLength - InterLevelData.EditorGameState.Scenario.Flow.LectureActions
            .Select(x => x.Actions[0])
            .Sum(x => x.Duration);

        if (30 > possibleAmountTime && possibleAmountTime >= 12)
        {
            // This changes the palette's own action; OnDrop restores it once the clone is made.
            baseAction.Duration = possibleAmountTime;
        }
        else if (possibleAmountTime < 12)
        {
            Singleton<MobileLessonPlanMessageBox>.Instance.ShowMessage(StringId.MOBILE_NO_MORE_TIME, 3f); // Inte mer tid över
            return false;
        }

        return true;
    }

    private void ChangeLessonFlowSlot(MobileLessonFlowElement lessonFlowElement, int insertIndex)
    {
        // Reparents the element into this slot and writes this slot onto its action, so the layout
        // and the data agree.
        lessonFlowElement.transform.SetParent(transform);
        (lessonFlowElement.Lesson.BaseAction as TeacherLecture).LessonPlanSlot = LessonPlanSlot;

        var flowView = GetComponentInParent<MobileLessonFlowView>();
        if (flowView != null)
        {
            flowView.UpdateFlow();
        }

        if (insertIndex != -1)
        {
            lessonFlowElement.transform.SetSiblingIndex(insertIndex);
        }
    }

    private FlowEntryLesson CreateFlowEntryLesson(BaseAction action, int indexToInsert)
    {
        var trigger = new TimeTrigger();
        var newBaseAction = action.Clone();
        (newBaseAction as TeacherLecture).LessonPlanSlot = LessonPlanSlot;
        var entry = new FlowEntryLesson(newBaseAction, trigger);
        CreateFlowEntryLessonView(entry, indexToInsert);
        return entry;
    }

    private void CreateFlowEntryLessonView(FlowEntryLesson entry, int indexToInsert)
    {
        var flowView = FindObjectOfType<MobileLessonFlowView>();
        if (flowView != null)
        {
            flowView.CreateLessonFlowElement(entry, indexToInsert);
            flowView.UpdateFlow();
        }
    }

    private TriggerActionsTuple CreateTriggerActionsTuple(FlowEntryLesson entry)
    {
        var triggerActionTuple = new TriggerActionsTuple();
        triggerActionTuple.Actions.Add(entry.BaseAction);
        triggerActionTuple.Triggers.Add(entry.Trigger);
        triggerActionTuple.Name = entry.BaseAction.Name;
        entry.TriggerActionsTuple = triggerActionTuple;
        return triggerActionTuple;
    }

    /// <summary>
    /// Returns the position just after the element under the pointer, such as 2 when over the
    /// second element. It returns 0, the front of the slot, when the pointer is not over one of
    /// this slot's elements.
    /// </summary>
    private int GetInsertIndex(PointerEventData eventData)
    {
        var lessonFlowElements = GetComponentsInChildren<MobileLessonFlowElement>().ToList();

        for (var i = 0; i < lessonFlowElements.Count; i++)
        {
            if (lessonFlowElements[i].gameObject == eventData.pointerCurrentRaycast.gameObject)
            {
                return i + 1;
            }
        }

        return 0;
    }

    /// <summary>
    /// Turns the index within this slot into an index in the whole LectureActions list by adding
    /// the elements of earlier slots. For Learning_TeachingProcess it adds the slot whose value is
    /// one lower, and for MeasurementAndEvaluation every other slot. Other slots keep the local
    /// index; for example, index 1 in the middle slot, with 2 elements in the first slot, gives 3.
    /// </summary>
    public int GetMainInsertIndex(PointerEventData eventData)
    {
        var insertIndex = GetInsertIndex(eventData);

        var dropHandlers = FindObjectsOfType<MobileLessonDropHandler>().ToList();

        switch (LessonPlanSlot)
        {
            case LessonPlanSlot.Learning_TeachingProcess:

                insertIndex += dropHandlers.First(x => x.LessonPlanSlot == LessonPlanSlot - 1).ElementCount;

                break;

            case LessonPlanSlot.MeasurementAndEvaluation:

                insertIndex += dropHandlers.Where(x => x.LessonPlanSlot != LessonPlanSlot).Sum(x => x.ElementCount);

                break;
        }

        return insertIndex;
    }
}
