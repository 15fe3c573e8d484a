/*
 * Slides the mobile options panel in and out through a UIAnimationHelper bound to this object's
 * RectTransform.
 */
using Assets.Scripts.Managers;
using Assets.Scripts.UI;

using UnityEngine;
using UnityEngine.UI;

using System;

public class PanelMobileOptions : PanelTopOptions
{
    private UIAnimationHelper animhelper;

    private void Awake()
    {
        // Two actions are registered in order: the first shows the MobileOptions window and pans
        // left, and the second closes it and pans right. Animate plays them with a linear
        // transition.
        animhelper = UIAnimationHelper.Init(GetComponent<RectTransform>());

        // Open
        animhelper.Actions.Add(new Action(() =>
        {
            KarmaManagers.InterfaceManager.ShowWindow(PanelTypes.MobileOptions, this);
            animhelper.Pan(Panning.ToLeft, 0f);
        }));

        // Close
        animhelper.Actions.Add(new Action(() =>
        {
            KarmaManagers.InterfaceManager.CloseWindow(PanelTypes.MobileOptions, this);
            animhelper.Pan(Panning.ToRight, 0f);
        }));
    }

    public override void Animate()
    {
        if (animhelper != null)
            animhelper.Play(UIAnimationHelper.AnimationTransition.Linear);
    }
}
