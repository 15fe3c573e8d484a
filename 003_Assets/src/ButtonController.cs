/*
 * Drives a button's hover animation and its optional tooltip. Awake finds a child named
 * "Text_Tooltip" and hides it after one fixed-update step. It then adds pointer-enter and
 * pointer-exit entries to the nearest EventTrigger, which set the Animator's "Hover" flag and show
 * or hide the tooltip.
 */
using System.Collections;
using Assets.Scripts.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonController : UIElement {

    private GameObject tooltip;

    private Animator _animController;

    void Awake()
    {
        // The tooltip is optional, and each tooltip method below does nothing when it was not
        // found.
        if (transform.Find("Text_Tooltip") != null)
            tooltip = transform.Find("Text_Tooltip").gameObject;
        
        _animController = GetComponent<Animator>();

        StartCoroutine("DisableTooltips");

        // Needs an EventTrigger on this object or a parent and an Animator on this object, because
        // the listeners below use both directly.
        EventTrigger trigger = GetComponentInParent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerEnter;
        entry.callback.AddListener((eventData) => { _animController.SetBool("Hover", true); });
        entry.callback.AddListener((eventData) => { ShowTooltip(); });
        trigger.triggers.Add(entry);
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerExit;
        entry.callback.AddListener((eventData) => { _animController.SetBool("Hover", false); });
        entry.callback.AddListener((eventData) => { HideTooltip(); });
        trigger.triggers.Add(entry);
    }

    public void SetTooltip(string newText)
    {
        if (tooltip)
            tooltip.GetComponent<UnityEngine.UI.Text>().text = newText;
    }

    public void ShowTooltip()
    {
        if (tooltip)
            tooltip.SetActive(true);
    }

    public void HideTooltip()
    {
        if (tooltip)
            tooltip.SetActive(false);
    }

    private IEnumerator DisableTooltips()
    {
        yield return new WaitForFixedUpdate();

        if (tooltip)
            tooltip.SetActive(false);
    }

    public void SetPlayParameter(bool play)
    {
        if (_animController)
            _animController.SetBool("Play", play);
    }
}
