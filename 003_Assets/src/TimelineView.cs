using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts;
using Assets.Scripts.Actions;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.UI;

/// <summary>
/// Timeline which holds a track of teacher lectures for the Mobile UI
/// Extends UIElement which denotes that this component is always active
/// </summary>
public class TimelineView : UIElement
{
    /// <summary>
    /// Flow manager component reference
    /// </summary>
    private IFlowManager _flowManager;

    /// <summary>
    /// Slider for the current scenario time
    /// </summary>
    [SerializeField]
    private Slider timeSlider = null;

    /// <summary>
    /// Lecture icons transform holding parent
    /// </summary>
    [SerializeField]
    private Transform lectureIconsParent = null;

    /// <summary>
    /// Holds flow entry to icon game object index
    /// </summary>
    private readonly Dictionary<FlowEntry, GameObject> _triggerToIcon = new Dictionary<FlowEntry, GameObject>();

    /// <summary>
    /// Tooltip used for left and right mouse click functions, adding and deleting
    /// </summary>
    [SerializeField]
    private RectTransform toolTip = null; // Right click

    /// <summary>
    /// The timeline icons transform holder.
    /// </summary>
    /// <value>The flow parent.</value>
    public Transform FlowParent { get { return lectureIconsParent; } }

    /// <summary>
    /// Gets the tooltip rect transform.
    /// </summary>
    /// <value>The tooltip.</value>
    public RectTransform Tooltip { get { return toolTip; } }

    /// <summary>
    /// Unity Callback - Called during scene awake
    /// </summary>
    private void Awake()
    {
        // Start the progress bar empty; Update refills it every frame from the scenario
        // percentage.
        timeSlider.value = 0;

        // Spectators pick up icons that already exist in the scene and move them under the icon
        // parent, keeping their local layout (worldPositionStays false).
        if (KarmaNetwork.IsSpectator)
        {
            foreach (TimelineIconView i in FindObjectsOfType<TimelineIconView>())
            {
                i.transform.SetParent(lectureIconsParent, false);
            }
        }
    }

    /// <summary>
    /// Sets the flow manager to use
    /// </summary>
    /// <param name="fm">Flow manager component reference</param>
    public void SetFlowManager(IFlowManager fm)
    {
        _flowManager = fm;

        // Flow manager action callback events
        fm.OnActionRegistered += flowEntry =>
        {
            // Only teacher lectures get timeline icons; all other registered actions are ignored.
            if (!(flowEntry.Executable.Action is TeacherLecture)) return;

            // Declare lecture icon gameobject and variable
            GameObject lectureIcon = null;
            TimelineIconView iconProperties;

            // First check to see if an icon for the selected action already exists
            // Remove any triggers that may exist because the ID should be the same and it should delete the previous trigger that are removed at that ID point.
            if (_triggerToIcon.Keys.Any(x => x.TriggerMediatorSet.TupleId == flowEntry.TriggerMediatorSet.TupleId))
            {
                // Entries are matched by TupleId rather than by reference, so a re-registered
                // entry reuses the icon of the earlier entry. The icon is re-keyed to the new
                // entry, so later lookups by executable use the new entry.
                FlowEntry entry = _triggerToIcon.Keys.ToList().Find(x => x.TriggerMediatorSet.TupleId == flowEntry.TriggerMediatorSet.TupleId);
                lectureIcon = _triggerToIcon[entry];
                _triggerToIcon.Remove(entry);
                _triggerToIcon.Add(flowEntry, lectureIcon);
                iconProperties = lectureIcon.GetComponent<TimelineIconView>();
                iconProperties.SetFlowEntry(flowEntry);
            }
            else
            {
                // Otherwise, create a brand new icon with the given type id, and element id
                lectureIcon = KarmaNetwork.Instantiate(KarmaResources.GetPath(PrefabType.MobileTimelineIcon));
                iconProperties = lectureIcon.GetComponent<TimelineIconView>();
                // Only new icons subscribe, so Recalculate is attached exactly once per icon.
                iconProperties.ChangedEvent += Recalculate;

                // Register right click actions with game objects
                iconProperties.SetRightClick(toolTip, fm, flowEntry);

                // Let's keep track of it in case we need it afterwards
                _triggerToIcon.Add(flowEntry, lectureIcon);
            }

            // Reattach the game object to the main canvas
            RectTransform lectureIconRect = (RectTransform) lectureIcon.transform;
            // Re-parenting without keeping world position lets the anchors below be read relative
            // to the icon parent.
            lectureIconRect.SetParent(lectureIconsParent, false);
            lectureIconRect.localScale = Vector3.one;

            // The trigger time is divided by 240 to give a horizontal anchor fraction, so a time
            // of 120 starts the icon halfway along. The width is always half the parent.
            Vector2 anch = new Vector2(flowEntry.TriggerMediatorSet.TrigMedis[0].Time / 240f, .0f);
            lectureIconRect.anchorMin = anch;
            lectureIconRect.anchorMax = new Vector2(anch.x + .5f, 1f);

            // Set the lecture icon size
            lectureIconRect.GetComponentInChildren<Slider>().value = flowEntry.Executable.Action.Duration / 6f;

            // The casts assume every TeacherLecture action runs as a TeacherLectureExecutable; any
            // other executable type makes the casts return null and then throw.
            iconProperties.SetVisual(flowEntry.Executable.Action.StringId, KarmaUtils.GetColor(flowEntry.Executable.ActionAs<TeacherLecture>()),
                (flowEntry.Executable as TeacherLectureExecutable).TimelineIconSprite,
                (flowEntry.Executable as TeacherLectureExecutable).TimelineIconName);

            if (lectureIcon.GetComponent<Animator>() != null)
            {
                // These handlers are added on every registration, including re-registrations of an
                // existing icon, so repeated registrations stack duplicate handlers.
                flowEntry.Executable.OnStarted += s =>
                {
                    lectureIcon.GetComponent<Animator>().SetInteger("State", 1);
                };

                flowEntry.Executable.OnCompleted += s =>
                {
                    lectureIcon.GetComponent<Animator>().SetInteger("State", 2);
                };
            }
        };

        // Flow manager action delete callback event
        fm.OnActionRemoved += flowEntry =>
        {
            // Removal matches by TupleId, the same way registration does, so it finds the icon
            // even when the removed entry is a different object.
            if (_triggerToIcon.Keys.Any(x => x.TriggerMediatorSet.TupleId == flowEntry.TriggerMediatorSet.TupleId))
            {
                FlowEntry entry = _triggerToIcon.Keys.ToList().Find(x => x.TriggerMediatorSet.TupleId == flowEntry.TriggerMediatorSet.TupleId);
                GameObject lectureIcon = _triggerToIcon[entry];
                if (lectureIcon != null)
                {
                    // An arrow parked in the icon is moved onto the timeline first, so destroying
                    // the icon does not destroy it too.
                    if (lectureIcon.transform.Find("ArrowSlot").Find("Arrow") != null)
                    {
                        Transform arrow = lectureIcon.transform.Find("ArrowSlot").Find("Arrow");
                        arrow.SetParent(transform);
                    }

                    // Destroy the lecture icon game object
                    KarmaNetwork.Destroy(lectureIcon);
                    // Also remove it from keeping track of
                    _triggerToIcon.Remove(entry);
                }
                else
                {
                    Debug.LogError("TimelineView :: Timeline icon object doesn't exist");
                }
            }
            else
            {
                Debug.LogError("TimelineView :: Timeline entry doesn't exist");
            }
        };
    }

    /// <summary>
    /// Recalculates the timeline view
    /// </summary>
    /// <param name="s">Scenario time</param>
    public void Recalculate(object s)
    {
        // The flow manager recalculates first so that the trigger times and durations read below
        // are current.
        _flowManager.Recalculate();

        // Check to see all timeline icons on their scenario times
        foreach (KeyValuePair<FlowEntry, GameObject> entry in _triggerToIcon)
        {
            // Set the position offset
            RectTransform lectureIconRect = (RectTransform)entry.Value.transform;
            // Same mapping as at registration: time / 240 gives the anchor fraction, and the
            // slider value is duration / 6.
            Vector2 anch = new Vector2(entry.Key.TriggerMediatorSet.TrigMedis[0].Time / 240f, .0f);
            lectureIconRect.anchorMin = anch;
            lectureIconRect.anchorMax = new Vector2(anch.x + .5f, 1f);

            // Set the lecture duration
            lectureIconRect.GetComponentInChildren<Slider>().value = entry.Key.Executable.Action.Duration / 6f;
        }
    }

    /// <summary>
    /// Unity Callback - Called on every frame update
    /// </summary>
    private void Update()
    {
        timeSlider.value = KarmaTime.ScenarioPercentage;
    }

    /// <summary>
    /// Gets the last timeline icon gameobject
    /// </summary>
    /// <returns>Last timeline icon gameobject</returns>
    public GameObject GetLastEntryGo()
    {
        // This relies on dictionary enumeration order, which is not guaranteed to be insertion
        // order. It returns null when there are no icons.
        return _triggerToIcon.LastOrDefault().Value;
    }

    /// <summary>
    /// Gets the teacher lecture timeline color.
    /// </summary>
    /// <returns>The timeline color.</returns>
    /// <param name="execAction">Executable action.</param>
    public Color GetTimelineColorFor(TeacherLectureExecutable execAction)
    {
        var flow = _triggerToIcon.Keys.FirstOrDefault(x => x.Executable == execAction);
        if (flow != null)
        {
            // Returns the icon's background tint. White is the fallback when the executable has no
            // icon.
            return _triggerToIcon[flow].transform.Find("background").GetComponent<Image>().color;
        }

        return Color.white;
    }

    /// <summary>
    /// Greys out or disables the icon of an action that finished; actions without an icon are
    /// ignored.
    /// </summary>
    public void OnActionCompleted(Assets.Scripts.Actions.ActionCompletedArgs ev)
    {
        var finishedAction = ev.ExecutableAction;
        FlowEntry flow = _triggerToIcon.Keys.FirstOrDefault(x => x.Executable == finishedAction);
        if (flow != null)
        {
            var currentLo = _triggerToIcon[flow];
            currentLo.GetComponent<TimelineIconView>().Disable();
        }
    }

    public void OnActionStarted(Assets.Scripts.Actions.ActionStartedArgs ev)
    {
        var startedAction = ev.ExecutableAction;
        FlowEntry flow = _triggerToIcon.Keys.FirstOrDefault(x => x.Executable == startedAction);
        if (flow != null)
        {
            var lo = _triggerToIcon[flow];
        }
    }
}
