/*
 * Deletes a flow element dropped on the trash area and removes its tuple from the scenario's
 * LectureActions, matched by the first action's Id; palette buttons dropped here remove nothing.
 */
using System.Linq;
using Assets.Scripts.UI.MobileUI;
using UnityEngine.EventSystems;

public class MobileLessonDropTrashHandler : MobileDropHandler
{
    public override void OnDrop(PointerEventData eventData)
    {
        base.OnDrop(eventData);

        var lessonFlowElement = MobileDragHandler.DragedGameObject.GetComponent<MobileLessonFlowElement>();
        if (lessonFlowElement != null)
        {
            TrashLessonFlowElement(lessonFlowElement);
        }

        LessonPlanPanel.PlayButtonClick(false);
    }

    private void TrashLessonFlowElement(MobileLessonFlowElement lessonFlowElement)
    {
        Destroy(lessonFlowElement.gameObject);

        // Each dropped clone gets a fresh Id in MobileLessonDropHandler, so matching on Id picks
        // this entry's own tuple.
        var removeAction = InterLevelData.EditorGameState.Scenario.Flow.LectureActions.First(
            x => x.Actions[0].Id == lessonFlowElement.Lesson.BaseAction.Id);
        if (removeAction != null)
        {
            InterLevelData.EditorGameState.Scenario.Flow.LectureActions.Remove(removeAction);
        }
    }
}
