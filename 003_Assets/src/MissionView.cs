/*
 * Fills a mission list panel. On each show it asks a supplied function for mission entries, clears
 * the old rows and builds one text row with a status icon per entry. Awake finds the header and
 * the "Missions" container by scene object name, writes the localized header and loads the three
 * status sprites. SetMissionListUpdaterFunc must be called before the first ShowElement, because
 * SetMissionContent invokes the stored function directly.
 */
using Assets.Scripts;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Managers;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MissionView : UIElement
{
    GameObject textMissionLabel = null;
    /// <summary>
    /// Parent under which SetMissionContent creates one text object per mission.
    /// </summary>
    Transform missions;

    Sprite _missionCompletedSprite;
    Sprite _missionFailedSprite;
    Sprite _missionActiveSprite;


    void Awake()
    {
        Type = Assets.Scripts.Managers.PanelTypes.Mission;
        textMissionLabel = GameObject.Find("Text_Mission_Label");
        missions = GameObject.Find("Missions").transform;
        SetTextMissionLabel(Localizer.Instance.GetString(StringId.MissionsHeader));
        _missionCompletedSprite = KarmaResources.Load<Sprite>(PrefabType.MissionPanelTickIcon);
        _missionActiveSprite = KarmaResources.Load<Sprite>(PrefabType.MissionPanelEmptyIcon);
        _missionFailedSprite = KarmaResources.Load<Sprite>(PrefabType.MissionPanelCrossIcon);
    }

    public override void ShowElement()
    {
        base.ShowElement();
        SetMissionContent();
    }

    /// <summary>
    /// In each tuple, Item1 holds the mission text and Item2 holds the status code, as
    /// SetMissionContent reads them.
    /// </summary>
    private Func<List<ScenarioManagerLibrary.CommonNamespace.Tuple<string, int>>> _getMissionsList;
    public void SetMissionListUpdaterFunc(Func<List<ScenarioManagerLibrary.CommonNamespace.Tuple<string, int>>> getMissionsList)
    {
        _getMissionsList = getMissionsList;
    }

    public void SetTextMissionLabel(string newText)
    {
        textMissionLabel.GetComponent<Text>().text = newText;
    }

    internal void SetMissionContent()
    {
        var missionsList = _getMissionsList.Invoke();
        // Old rows are removed before new ones are built, so showing the panel again replaces the
        // list instead of adding to it.
        DestroyChildren(missions);
        foreach (var mission in missionsList)
        {
            var text = new GameObject().AddComponent<Text>();
            text.text = mission.Item1;
            text.GetComponent<Transform>().SetParent(missions.GetComponent<Transform>());
            SetTextProperties(text);

            var image = new GameObject().AddComponent<Image>();
            image.GetComponent<Transform>().SetParent(text.GetComponent<Transform>());
            // The icon is a child of the text, offset 270 units left of its anchor so it sits
            // beside the mission line. The 34×29 size holds only until SetImageSprite resizes it.
            image.rectTransform.anchoredPosition = new Vector2(-270,0);
            image.rectTransform.sizeDelta = new Vector2(34,29);
            SetImageSprite(image, mission.Item2);
        }

    }

    void SetTextProperties(Text text)
    {
        text.color = Color.black;
        Font font = KarmaResources.Load<Font>(PrefabType.MissionTextFont);
        text.font = font;
        text.fontSize = 15;

        // With both fit modes set to preferred size, each row's rectangle follows the width and
        // height of its own text.
        text.gameObject.AddComponent<ContentSizeFitter>();
        var generator = text.GetComponent<ContentSizeFitter>();
        generator.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        generator.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
    }

    void SetImageSprite(Image image, int stat)
    {
        /*
         * 0 - bez zmian
         * 1 - aktywna
         * 2 - ukonczona
         * 3 - nieukonczona
         */
        switch (stat)
        {
            case 1:
                image.sprite = _missionActiveSprite;
                // Active icons are drawn smaller, at 18×18, than the 25×25 completed and failed
                // icons.
                image.rectTransform.sizeDelta = new Vector2(18, 18);
                break;
            case 2:
                image.sprite = _missionCompletedSprite;
                image.rectTransform.sizeDelta = new Vector2(25, 25);
                break;
            case 3:
                image.GetComponent<Image>().sprite = _missionFailedSprite;
                image.rectTransform.sizeDelta = new Vector2(25, 25);
                break;
            // Any code other than 1, 2 or 3 leaves the image without a sprite, at the 34×29 size
            // set in SetMissionContent.
            default:
                break;
        }
    }

    void DestroyChildren(Transform transform)
    {
        foreach (Transform child in transform)
        {
            // Destroy takes effect at the end of the frame, so removing children while iterating
            // the transform does not disturb the loop.
            Destroy(child.gameObject);
        }
    }
}
