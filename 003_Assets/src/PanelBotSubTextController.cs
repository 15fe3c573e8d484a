/*
 * Shows a running action's text in a bottom panel and slides it across as the action's progress
 * function goes from 0 to 1. Non-spectators drive the slide with a coroutine and send the pivot
 * over Photon. Spectators receive the pivot and ease toward it each frame.
 */
using System;
using System.Collections;
using Assets.Scripts;
using Assets.Scripts.Actions;
using Assets.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;

public class PanelBotSubtextController : UIElement
{
  protected Text Text;
  private RectTransform _textTransform;
  protected Func<float> PercentageFunction;
  private float _recvdPercentage;
  private Coroutine _slideCoroutine;

  protected virtual void Awake()
  {
    Text = GetComponentInChildren<Text>();
    _textTransform = Text.rectTransform;
  }

  public virtual void ShowSubtext(ExecutableAction teacherLectureExec)
  {
    if (!gameObject.activeSelf)
      return;
    PercentageFunction = teacherLectureExec.Percentage;
    var text = teacherLectureExec.Action.Text;
    text = text.Replace("\t", string.Empty);
    text = text.Replace("\n", " ");
    Text.text = text;
    if (KarmaNetwork.IsSpectator)
      return;
    
    // Stopping the previous slide keeps a single coroutine writing the anchors when a new action
    // starts mid-slide.
    if (_slideCoroutine != null)
      StopCoroutine(_slideCoroutine);
    _slideCoroutine = StartCoroutine(SlideCoroutine());
  }

  private IEnumerator SlideCoroutine()
  {
    var percentage = PercentageFunction();
    while (percentage < 1)
    {
      SetTextPercentage(percentage);
      yield return null;
      percentage = PercentageFunction();
    }
    Text.text = string.Empty;
  }

  protected virtual void Update()
  {
    if (!KarmaNetwork.IsSpectator)
      return;
    // A gap over 0.15 snaps straight to the received value, and smaller gaps ease in. For example,
    // pivot 0.4 with 0.6 received snaps.
    if (Mathf.Abs(_textTransform.pivot.x - _recvdPercentage) > 0.15f)
      SetTextPercentage(_recvdPercentage);
    else
      SetTextPercentage(Mathf.Lerp(_textTransform.pivot.x, _recvdPercentage, KarmaTime.DeltaTime * 15));
  }

  protected virtual void SetTextPercentage(float percentage)
  {
    // At p = 0 the text's left edge sits at the parent's right edge. At p = 1 its right edge sits
    // at the parent's left edge, so the text scrolls right to left.
    _textTransform.anchorMin = new Vector2(1 - percentage, 0);
    _textTransform.anchorMax = new Vector2(1 - percentage, 1);
    _textTransform.pivot = new Vector2(percentage, 0.5f);
  }

  public void Serialize(PhotonStream stream)
  {
    stream.SendNext(_textTransform.pivot.x);
  }

  public void Deserialize(PhotonStream stream)
  {
    var recv = stream.ReceiveNext();
    if (recv != null)
      _recvdPercentage = (float)recv;
  }
}
