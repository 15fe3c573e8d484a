/*
 * Lets the user drag a time cursor to change how long the lesson-flow element selected in
 * MobileTimeHandler lasts. When a drag begins, the selected element's RectTransform is cached.
 * Each drag event then turns the pointer's x distance from that element's left edge into timeline
 * units, clamps the value, writes it to the lecture and redraws the flow. Last, it moves the
 * cursor to the element's new end.
 */
using System;
using System.Linq;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using UnityEngine.EventSystems;

// ReSharper disable once CheckNamespace
public class MobileTimeCursorHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	private RectTransform _rect;

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (MobileTimeHandler.SelectedElement != null)
		{
			_rect = MobileTimeHandler.SelectedElement.GetComponent<RectTransform>();
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		// If the drag began with nothing selected, _rect stays null and every move is ignored.
		if (_rect == null) return;

		TeacherLecture lecture = (TeacherLecture)MobileTimeHandler.SelectedElement.Lesson.BaseAction;
		var lessonView = FindObjectOfType<MobileLessonFlowView>();
		if (lessonView != null)
		{
			// Pixel distance from the element's left edge, divided by UnitLength. Example: pointer
			// at x=500, edge at 300, UnitLength 10 gives 20 units.
			var newDuration = (eventData.position.x - (_rect.rect.x + _rect.transform.position.x)) / lessonView.UnitLength;

			CalculateDuration(ref newDuration, lecture.Id);

			lecture.Duration = newDuration;
			lessonView.UpdateFlow();
			transform.position = new Vector3(lecture.Duration * lessonView.UnitLength * ((MobileLessonFlowView.ScaleFactor - 1) / 2f + 1) + _rect.transform.position.x + _rect.rect.x,
				transform.position.y, transform.position.z);
		}
	}

	/// <summary>
	/// Sums the durations of every other action. If that sum plus the new value passes
	/// TimelineLength, the value drops to the room left (others 70, limit 90, request 30 gives 20);
	/// otherwise values under 12 become 12. Clamping happens only while a LessonPlanPanel exists,
	/// and the upper clamp wins over the floor of 12.
	/// </summary>
	private void CalculateDuration(ref float newDuration, Guid id)
	{
		var panel = FindObjectOfType<LessonPlanPanel>();
		if (panel != null)
		{
			var allActions = InterLevelData.EditorGameState.Scenario.Flow.LectureActions.SelectMany(x => x.Actions).ToList();
			float summ = allActions.Where(x => x.Id != id).Sum(x => x.Duration);
			if (summ + newDuration > MobileLessonFlowView.TimelineLength)
				newDuration = MobileLessonFlowView.TimelineLength - summ;
			else if (newDuration < 12)
				newDuration = 12;
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
	}
}
