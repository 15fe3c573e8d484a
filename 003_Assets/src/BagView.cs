/*
 * Sets up the bag panel. Awake finds the six item buttons by scene path, makes all of them
 * non-interactable, caches each one's Text_Heading child and writes localized texts into the label
 * and headings. SetButtons then enables only the charger and activity-paper buttons and links them
 * to the first two ActionButtons: each click selects its own ActionButton and uses that
 * ActionButton's Check result to enable or disable the other button. The Set…Heading methods use
 * the objects cached in Awake, so they must not be called before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Mid.Tablet;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using Image = UnityEngine.UI.Image;
using Object = System.Object;
using Random = UnityEngine.Random;
using Text = UnityEngine.UI.Text;


public class BagView : UIElement
{

    /// <summary>
    /// These are all filled in Awake by GameObject.Find, which only finds active objects. A missing
    /// one throws NullReferenceException later in Awake.
    /// </summary>
    private GameObject textBagLabel;
    private GameObject buttonCharger;
    private GameObject buttonActivityPaper;
    private GameObject buttonUsb;
    private GameObject buttonTablet;
    private GameObject buttonSmartpen;
    private GameObject buttonLecturePlan;
    // Headings (OnClick Text)
    private GameObject buttonTabletHeading;
    private GameObject buttonChargerHeading;
    private GameObject buttonUSBHeading;
    private GameObject buttonActivityPaperHeading;
    private GameObject buttonSmartPenHeading;
    private GameObject buttonLecturePlanHeading;

    // Use this for initialization
    private void Awake()
    {

        // Get all labels
        textBagLabel = GameObject.Find("Text_Bag_Label");

        // Get all item buttons
        buttonTablet = GameObject.Find("Wrapper/Button_BagTablet");
        buttonCharger = GameObject.Find("Wrapper/Button_Charger");
        buttonUsb = GameObject.Find("Wrapper/Button_USB");
        buttonActivityPaper = GameObject.Find("Wrapper/Button_ActivityPaper");
        buttonSmartpen = GameObject.Find("Wrapper/Button_SmartPen");
        buttonLecturePlan = GameObject.Find("Wrapper/Button_LecturePlan");

        // Deactivate all bag buttons
        buttonTablet.GetComponent<Button>().interactable = false;
        buttonCharger.GetComponent<Button>().interactable = false;
        buttonUsb.GetComponent<Button>().interactable = false;
        buttonActivityPaper.GetComponent<Button>().interactable = false;
        buttonSmartpen.GetComponent<Button>().interactable = false;
        buttonLecturePlan.GetComponent<Button>().interactable = false;

        // Each heading is looked up as a direct child named Text_Heading relative to its button.
        buttonTabletHeading = buttonTablet.transform.Find("Text_Heading").gameObject;
        buttonChargerHeading = buttonCharger.transform.Find("Text_Heading").gameObject;
        buttonUSBHeading = buttonUsb.transform.Find("Text_Heading").gameObject;
        buttonActivityPaperHeading = buttonActivityPaper.transform.Find("Text_Heading").gameObject;
        buttonSmartPenHeading = buttonSmartpen.transform.Find("Text_Heading").gameObject;
        buttonLecturePlanHeading = buttonLecturePlan.transform.Find("Text_Heading").gameObject;

        SetTextBagLabel(Localizer.Instance.GetString(StringId.Label_Bag));
        SetTabletHeading(Localizer.Instance.GetString(StringId.Bag_Tablet));
        SetChargerHeading(Localizer.Instance.GetString(StringId.Bag_Charger));
        SetUSBHeading(Localizer.Instance.GetString(StringId.Bag_Usb));
        SetActivityPaperHeading(Localizer.Instance.GetString(StringId.Bag_ActivityPaper));
        SetSmartPenHeading(Localizer.Instance.GetString(StringId.Bag_SmartPen));
        SetLecturePlanHeading(Localizer.Instance.GetString(StringId.Bag_LecturePlan));
    }

    public void SetTextBagLabel(string newText)
    {
        textBagLabel.GetComponent<Text>().text = newText;
    }

    public void SetTabletHeading(string newText)
    {
        buttonTabletHeading.GetComponent<Text>().text = newText;
    }

    public void SetChargerHeading(string newText)
    {
        buttonChargerHeading.GetComponent<Text>().text = newText;
    }

    public void SetUSBHeading(string newText)
    {
        buttonUSBHeading.GetComponent<Text>().text = newText;
    }

    public void SetActivityPaperHeading(string newText)
    {
        buttonActivityPaperHeading.GetComponent<Text>().text = newText;
    }

    public void SetSmartPenHeading(string newText)
    {
        buttonSmartPenHeading.GetComponent<Text>().text = newText;
    }

    public void SetLecturePlanHeading(string newText)
    {
        buttonLecturePlanHeading.GetComponent<Text>().text = newText;
    }

    /// <summary>
    /// images must have at least two entries: index 0 drives the charger and index 1 drives the
    /// activity paper. Each call adds further listeners, so calling it twice runs both actions
    /// twice per click.
    /// </summary>
    public void SetButtons(List<ActionButton> images){
        buttonCharger.GetComponent<Button>().onClick.AddListener(()=>
        {
            images[0].OnSelected();
            // Clicking the charger lets images[0].Check() decide whether the activity-paper button
            // stays clickable.
            buttonActivityPaper.GetComponent<Button>().interactable = images[0].Check();
        });
        buttonCharger.GetComponent<Button>().interactable = true;

        buttonActivityPaper.GetComponent<Button>().onClick.AddListener(()=>
        {
            images[1].OnSelected();
            // The link also runs the other way: images[1].Check() decides whether the charger
            // stays clickable.
            buttonCharger.GetComponent<Button>().interactable = images[1].Check();
        });
        buttonActivityPaper.GetComponent<Button>().interactable = true;

    }


}
