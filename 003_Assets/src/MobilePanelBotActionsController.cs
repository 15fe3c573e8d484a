/*
 * Subclass whose Awake only calls the base Awake, so it behaves exactly like
 * PanelBotActionsController.
 */
using Assets.Scripts.Managers;
using UnityEngine;
using UnityEngine.UI;

public class MobilePanelBotActionsController : PanelBotActionsController
{
    protected override void Awake()
    {
        base.Awake();
    }
}
