/*
 * Slides a banner into view with the localized name of a lecture, holds it, then slides it back;
 * requests that arrive while a cycle runs are dropped.
 */
using System;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using DG.Tweening;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class LectureChangeNotificationController : UIElement
{
    private RectTransform tr;
    private bool isAnimating = false;

    [SerializeField]
    private Text lessonMethodName;

    void Awake()
    {
        Type = PanelTypes.LectureChangeNotification;
        tr = (RectTransform)transform;
        // Start offset by the panel's own height on Y, the same position the hide tween returns
        // to.
        tr.anchoredPosition = new Vector2(0, tr.sizeDelta.y);
    }

    public void ShowNotificationForLesson(TeacherLecture lessonMethod)
    {
        if (isAnimating)
        {
            return;
        }
        lessonMethodName.text = Localizer.Instance.GetString(lessonMethod.StringId);
        
        // Move in over 1 s, wait 2 s, move back over 1 s; only the final tween clears the flag.
        tr.DOAnchorPosY(0, 1).OnComplete(() =>
        {
            tr.DOAnchorPosY(tr.sizeDelta.y, 1).SetDelay(2)
                .OnComplete(() => { isAnimating = false; });
        });
        isAnimating = true;
    }
}
