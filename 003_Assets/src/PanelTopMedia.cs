/*
 * Pans the top media panel left by the width of the sibling Options button when animated.
 */
using Assets.Scripts.Managers;
using Assets.Scripts.UI;

using UnityEngine;

using System;

public class PanelTopMedia : UIElement
{
    private UIAnimationHelper animhelper;
    private void Awake()
    {
        float offset = 0f;

        // Get the width of the options panel
        var buttonOptions = transform.parent.Find("Button_" + PanelTypes.Options);
        // If there is no sibling Options button, offset stays 0; a button whose rect is 120 wide
        // gives an offset of 120, which the pan action captures.
        if (buttonOptions)
            offset = buttonOptions.GetComponent<RectTransform>().rect.width;

        animhelper = UIAnimationHelper.Init(GetComponent<RectTransform>());
        animhelper.Actions.Add(new Action(() => animhelper.Pan(Panning.ToLeft, offset)));
    }

    public override void Animate()
    {
        if (animhelper != null)
            animhelper.Play(UIAnimationHelper.AnimationTransition.Linear);
    }
}
