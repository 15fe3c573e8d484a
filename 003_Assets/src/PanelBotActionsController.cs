/*
 * Sets up the three action buttons of a panel. Awake disables the panel's own EventTrigger if
 * there is one and maps each PanelTypes value to its button's GameObject in Buttons. The Activity
 * and Tablet buttons open their windows through InterfaceManager. The smart board button first
 * turns the teacher toward the board.
 */
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PanelBotActionsController : UIElement
{
    public Button ActivityButton;

    public Button TabletButton;

    public Button SmartboardButton;

    public Dictionary<PanelTypes, GameObject> Buttons { get; private set; }

    protected virtual void Awake()
    {
        var eventTrigger = GetComponent<UnityEngine.EventSystems.EventTrigger>();
        if (eventTrigger != null)
        {
            eventTrigger.enabled = false;
        }

        Buttons = new Dictionary<PanelTypes, GameObject>();
        Buttons.Add(PanelTypes.Activity, ActivityButton.gameObject);
        Buttons.Add(PanelTypes.Tablet, TabletButton.gameObject);
        Buttons.Add(PanelTypes.SmartBoard, SmartboardButton.gameObject);

        ActivityButton.GetComponent<Button>().onClick.AddListener(() => { KarmaManagers.InterfaceManager.ShowWindow(PanelTypes.Activity); });
        TabletButton.GetComponent<Button>().onClick.AddListener(() => { KarmaManagers.InterfaceManager.ShowWindow(PanelTypes.Tablet); });
        SmartboardButton.GetComponent<Button>().onClick.AddListener(RotateTowardsBoard);
    }

    private void RotateTowardsBoard()
    {
        var teacher = GameObject.FindGameObjectWithTag("Teacher");
        var board = GameObject.Find("Akilli_Tahta");

        // With no object tagged "Teacher", nothing happens. Otherwise the tween rotates the
        // teacher about the Y axis only, over 1 s, and ShowSmartBoard runs in its completion
        // callback.
        if (!teacher) return;

        teacher.transform.DOLookAt(board.transform.position, 1f, AxisConstraint.Y, teacher.transform.up)
            .OnComplete(() => {
                KarmaManagers.BoardManager.ShowSmartBoard();
            });
    }
}
