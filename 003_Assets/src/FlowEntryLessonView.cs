/*
 * Displays one lecture entry of a flow timeline and lets its duration be edited with a slider.
 * Init finds child objects by name and copies the time, title, description and duration from the
 * FlowEntryLesson; SetViewElement then writes them to the labels and sizes the row. Slider edits
 * write back to the action's Duration and raise Changed. The slider panel shows while the slider
 * is held, or while the timer is toggled on and the pointer hovers.
 */
using System;
using Assets.Scripts;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FlowEntryLessonView : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler

{
    public delegate void ChangedHandler();

    //local values
    private LayoutElement _layoutElement;

    private float _time;
    private string _title;
    private string _description;

    private GameObject _holderGO;
    private GameObject _backgroundGO;

    public GameObject TimerButton;
    public GameObject SliderPanel;

    public Slider Slider;
    public Text Description;
    private Button _closeButton;
    private Text _timeText;
    private Image _timeHighlight;
    private Image _icon;

    private Text _titleText;

    private GraphicHeldListener _sliderHeldListener;

    private bool _isHover;
    private bool _isTimerEnabled;

    private float _baseHeight = 60;

    public FlowEntryLesson FlowEntryLesson { get; set; }

    public float Duration { get; set; }

    public float FinishTime { get; set; }

    /// <summary>
    /// Setting Time also writes the trigger's time, while Init fills _time from the trigger without
    /// going through this setter.
    /// </summary>
    public float Time
    {
        get { return _time; }
        set
        {
            _time = value;
            FlowEntryLesson.Trigger.Time = value;
        }
    }

    public Button CloseButton
    {
        get { return _closeButton; }
    }

    /// <summary>
    /// Raised after each slider change, once the new duration is stored in both the action and this
    /// view.
    /// </summary>
    public event ChangedHandler Changed;

    private void Awake()
    {
        _sliderHeldListener = Slider.GetComponent<GraphicHeldListener>();
    }


    /// <summary>
    /// Must run before SetViewElement, which uses the labels and layout element found here; the
    /// entry needs a Trigger and a BaseAction that is a TeacherLecture.
    /// </summary>
    public void Init(FlowEntryLesson flowEntryLesson)
    {
        FlowEntryLesson = flowEntryLesson;
        _layoutElement = GetComponent<LayoutElement>();

        _holderGO = transform.Find("holder").gameObject;
        _backgroundGO = transform.Find("background").gameObject;

        _closeButton = transform.Find("CloseButton").GetComponent<Button>();
        _timeText = _holderGO.transform.Find("Time").GetComponent<Text>();
        _titleText = _holderGO.transform.Find("Title").GetComponent<Text>();
        _timeHighlight = _holderGO.transform.Find("Time/Highlight").GetComponent<Image>();
        _icon = _holderGO.transform.Find("iconHolder/icon").GetComponent<Image>();

        _time = flowEntryLesson.Trigger.Time;
        _title = Localizer.Instance.GetString(flowEntryLesson.BaseAction.StringId);
        _description = flowEntryLesson.BaseAction.Text;
        Duration = flowEntryLesson.BaseAction.Duration;

        // A non-empty TimelineIcon must be the name of a PrefabType member for Enum.Parse to
        // succeed.
        if (!string.IsNullOrEmpty((flowEntryLesson.BaseAction as TeacherLecture).TimelineIcon))
        {
            _icon.sprite = KarmaResources.Load<Sprite>(
                (PrefabType) Enum.Parse(typeof(PrefabType), (flowEntryLesson.BaseAction as TeacherLecture).TimelineIcon)
            );
        }

        transform.localScale = Vector3.one;

        if (TimerButton)
        {
            TimerButton.GetComponent<Button>().onClick.AddListener(
                () =>
                {
                    _isTimerEnabled = !_isTimerEnabled;
                    // Assigning Slider.value raises onValueChanged when the value differs, so
                    // toggling can also rewrite Duration and raise Changed.
                    Slider.value = Duration / 6;
                });

            // This is set before the listener is added, so the first sync raises no Changed; for
            // example, a Duration of 30 puts the slider at 5.
            Slider.value = Duration / 6;
            Slider.onValueChanged.AddListener(
                s =>
                {
                    // This reverses the Duration / 6 mapping: a slider value of 4 stores a
                    // Duration of 24.
                    FlowEntryLesson.BaseAction.Duration = Slider.value * 6;
                    Duration = Slider.value * 6;
                    if (Changed != null)
                    {
                        Changed();
                    }
                });

            TimerButton.SetActive(true);
        }
    }

    public void RefreshDuration()
    {
        Duration = FlowEntryLesson.BaseAction.Duration;
    }

    public void SetViewElement()
    {
        SetTime(_time, Duration);
        SetTitle(_title);
        SetDesc(_description);
    }

    private void SetTime(float time, float duration)
    {
        // Both stamps are the time divided by 6 and truncated: a time of 12 with a duration of 30
        // gives 2 and 7.
        var timeLabel = Localizer.Instance.GetString(StringId.TimelineTimeStamp, (int) (time / 6), (int) ((time + duration) / 6));
        _timeText.text = timeLabel;
        FinishTime = time + duration;
        FlowEntryLesson.Trigger.Time = time;

        // Height grows by 12 for every 6 units of duration but never drops below 60: a duration of
        // 60 gives 120, and a duration of 24 gives 60.
        _layoutElement.preferredHeight = Math.Max(_baseHeight, (duration / 6) * 12);
    }


    private void SetTitle(string title)
    {
        _titleText.text = title;
    }

    private void SetDesc(string desc)
    {
        Description.text = desc;
    }

    public void ShowTimeFailed()
    {
        _backgroundGO.GetComponent<Image>().color = new Color(Color.red.r, Color.red.g, Color.red.b, 0.3f);
        _timeHighlight.color = new Color(Color.red.r, Color.red.g, Color.red.b, 0.5f);
    }

    public void ShowTimeEnable()
    {
        _backgroundGO.GetComponent<Image>().color = new Color(Color.white.r, Color.white.g, Color.white.b, 1f);
        _timeHighlight.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0f);
    }

    public void Update()
    {
        if (TimerButton != null && SliderPanel != null)
        {
            // OnPointerExit also clears _isTimerEnabled, so the panel closes when the pointer
            // leaves unless the slider is still held.
            SliderPanel.SetActive(_sliderHeldListener.IsBeingHeld || (_isTimerEnabled && _isHover));
        }
    }

    private void EnableTimerButton(bool isHover)
    {
        TimerButton.SetActive(isHover);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        _isHover = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        _isHover = false;
        _isTimerEnabled = false;
    }
}
