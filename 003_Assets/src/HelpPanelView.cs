/*
 * Help panel with switchable content pages. Awake sets the panel type and attaches a localizer to
 * its title label. Switch shows only the named child of ContentPanel.
 */
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using UnityEngine;

public class HelpPanelView : UIElement
{
    public GameObject ContentPanel;

    public int _activeIndex;

    public void Awake()
    {
        _activeIndex = 0;
        Type = PanelTypes.HelpPanel;
        // Adds a TextLocalizer at runtime, keyed "Help", to the label found under Wrapper.
        GameObject tObj = transform.Find("Wrapper").transform.Find("Text_Activity_Label").gameObject;
        TextLocalizer tp = tObj.AddComponent<TextLocalizer>();
        tp.StringIdName = "Help";
    }

    public void Switch(string n)
    {
        foreach (Transform child in ContentPanel.transform)
        {
            child.gameObject.SetActive(false);
        }
        // Find returns null for an unknown name, so a missing child throws here.
        ContentPanel.transform.Find(n).gameObject.SetActive(true);
    }
}
