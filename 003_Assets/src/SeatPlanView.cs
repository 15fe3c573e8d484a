/*
 * Declares a UIElement for a seat plan that holds a label, a plan holder, their RectTransforms and
 * a student sprite. SetStudents takes a classroom visual, a classroom state and the student
 * avatars as its inputs.
 */
using System.Collections.Generic;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.VisualsNamespace;
using UnityEngine;
using UnityEngine.UI;

public class SeatPlanView : UIElement
{
    GameObject _textSeatPlanLabel;
    GameObject _planHolder;

    RectTransform _seatPlanTransform;
    RectTransform _planHolderTransform;
    Sprite _studentSprite; 

    void Awake()
    {
    }

    void SetSeatPlanLabel(string newText)
    {
    }

    public void SetStudents(ClassroomVisual cv, ClassRoomState cs, List<Assets.Scripts.StudentAvatar> studentAvatars)
    {
    }
}
