/*
 * An icon on a timeline that stands for one flow entry. Its slider sets the entry's duration, a
 * right press removes the lecture, and hovering its bubble shows a shared tooltip. Start waits for
 * the timeline view, reparents the icon under the flow parent and then hooks the tooltip. Visuals
 * apply locally and, when connected, are replayed on other clients through a buffered RPC. Anchors
 * and the slider value stream over Photon. SetFlowEntry or SetRightClick must run before the
 * slider moves, because the listener writes through FlowEntry.
 */
using System;
using System.Collections;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TimelineIconView : UIElement
{
  public Image IconBackground;

  protected EventTrigger BubbleTrigger;
  protected FlowEntry FlowEntry;
  private Slider _slider;
  private RectTransform _thisRectTransform;
  private StringId lectureStringId;
  protected IFlowManager FlowManager;

  public event ChangedHandler ChangedEvent;

  protected virtual void Awake()
  {
    _thisRectTransform = transform as RectTransform;
    BubbleTrigger = transform.Find("bubble").GetComponent<EventTrigger>();
    _slider = GetComponentInChildren<Slider>();

    if (KarmaNetwork.IsSpectator)
      return;
    // Spectators get no listener, so only non-spectators change durations. The duration is six
    // times the slider value but never below 12; for example, 1 gives 12 and 3 gives 18.
    _slider.onValueChanged.AddListener((float s) =>
    {
      FlowEntry.Executable.Action.Duration = Math.Max(s * 6f, 12.0f);
      FlowEntry.Executable.Duration = Math.Max(s * 6f, 12.0f);
      OnChanged();
    });
  }

  protected virtual void Update()
  {
  }

  private IEnumerator Start()
  {
    var timeline = KarmaManagers.TimelineView;
    // Waits one frame at a time until KarmaManagers.TimelineView is set.
    while(timeline == null)
    {
      yield return null;
      timeline = KarmaManagers.TimelineView;
    }

    // Passing false keeps the icon's local layout instead of preserving its world position.
    if (transform.parent != timeline.FlowParent)
      transform.SetParent(timeline.FlowParent, false);

    SetPointerEnter(timeline.Tooltip);
    SetPointerExit(timeline.Tooltip);
  }

  public void SetFlowEntry(FlowEntry flowEntry)
  {
    FlowEntry = flowEntry;
  }

  public void SetRightClick(RectTransform tooltip, IFlowManager fm, FlowEntry flowEntry)
  {
    FlowEntry = flowEntry;
    var eventTrigger = GetComponent<EventTrigger>();

    var eventEntry = new EventTrigger.Entry();
    eventEntry.eventID = EventTriggerType.PointerDown;
    FlowManager = fm;
    // This one listener goes on both the icon and the bubble. Any button press hides the tooltip,
    // but only the right button removes the lecture.
    eventEntry.callback.AddListener(eventData =>
    {
      if ((eventData as PointerEventData).button == PointerEventData.InputButton.Right)
        fm.RemoveLecture(FlowEntry);
      tooltip.gameObject.SetActive(false);
    });
    eventTrigger.triggers.Add(eventEntry);
    BubbleTrigger.triggers.Add(eventEntry);
  }

  protected virtual void SetPointerEnter(RectTransform tooltip)
  {
    // The text is captured when Start calls this, so SetVisual must run before Start or the
    // field's default id is shown.
    string tooltipText = Localizer.Instance.GetString(lectureStringId);
    if (!KarmaNetwork.IsSpectator)
      tooltipText += "\n" + Localizer.Instance.GetString(StringId.TimelineIconTooltip);
    
    var eventEntry = new EventTrigger.Entry();
    eventEntry.eventID = EventTriggerType.PointerEnter;
    eventEntry.callback.AddListener(eventData =>
    {
      tooltip.gameObject.SetActive(true);
      // Each hover moves the shared tooltip onto this icon's bubble Tooltip child.
      tooltip.transform.position = transform.Find("bubble").Find("Tooltip").transform.position;
      tooltip.Find("Image/Text").GetComponent<Text>().text = tooltipText;
    });
    BubbleTrigger.triggers.Add(eventEntry);
  }

  protected virtual void SetPointerExit(RectTransform tooltip)
  {
    var eventEntry = new EventTrigger.Entry();
    var eventTrigger = GetComponent<EventTrigger>();

    eventEntry.eventID = EventTriggerType.PointerExit;
    eventEntry.callback.AddListener(eventData =>
    {
      tooltip.gameObject.SetActive(false);
    });
    eventTrigger.triggers.Add(eventEntry);
    BubbleTrigger.triggers.Add(eventEntry);
  }

  public void SetVisual(StringId lectureStringId, Color color, Sprite sprite, string spriteName)
  {
    // OthersBuffered stores the call so clients joining later receive it too. The sprite travels
    // by name and must be a PrefabType member.
    if (KarmaNetwork.IsConnected)
      gameObject.GetPhotonView().RPC("SetVisualRemote", PhotonTargets.OthersBuffered, lectureStringId.ToString(), color, spriteName);
    DoSetVisual(lectureStringId, color, sprite);
  }

  private void DoSetVisual(StringId lectureStringId, Color color, Sprite sprite)
  {
    this.lectureStringId = lectureStringId;
    IconBackground.color = color;
    transform.Find("background").GetComponent<Image>().color = color;
    transform.Find("bubble").GetComponent<Image>().color = color;
    transform.Find("bubble/Mask/icon").GetComponent<Image>().sprite = sprite;
    transform.Find("Slider/Fill Area/Fill").GetComponent<Image>().color = color;
  }

  [RPC]
  private void SetVisualRemote(string lectureString, Color color, string spriteName)
  {
    // Enum.Parse throws when a name is not a member of the enum.
    var prefab = (PrefabType)Enum.Parse(typeof(PrefabType), spriteName);
    var sprite = KarmaResources.Load<Sprite>(prefab);
    DoSetVisual((StringId)Enum.Parse(typeof(StringId), lectureString), color, sprite);
  }

  protected virtual void OnChanged()
  {
    if (ChangedEvent == null)
      return;
    ChangedEvent(this);
  }

  public delegate void ChangedHandler(object sender);

  /// <summary>
  /// The read order must match the write order: anchorMin.x, then anchorMax.x, then the slider
  /// value.
  /// </summary>
  private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
  {
    if (stream.isReading)
    {
      _thisRectTransform.anchorMin = new Vector2((float)stream.ReceiveNext(), 0.0f);
      _thisRectTransform.anchorMax = new Vector2((float)stream.ReceiveNext(), 1f);
      _slider.value = (float)stream.ReceiveNext();
    }
    else
    {
      stream.SendNext(_thisRectTransform.anchorMin.x);
      stream.SendNext(_thisRectTransform.anchorMax.x);
      stream.SendNext(_slider.value);
    }
  }

  public void Disable()
  {
    _slider.interactable = false;
  }
}
