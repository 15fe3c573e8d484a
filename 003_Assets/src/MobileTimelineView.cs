/*
 * Subclass of TimelineView that declares no members, so it behaves exactly like its base.
 */
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using UnityEngine.UI;

public class MobileTimelineView : TimelineView
{
}
