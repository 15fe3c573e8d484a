/*
 * Builds the activity-choice panel. SetActivities makes one icon button for each ActionButton and
 * puts it under ButtonList. Clicking a button clears OptionsHolder and fills it with one detail
 * button for each scenario rewarding-settings action of the same runtime type. The buttons are
 * stored by executable type so that SetButtonActive can show or hide them by name.
 * FocusShownButton scrolls ButtonsContent so a given button fits inside ButtonsViewport. Awake
 * must run before SetActivities, because Awake caches the label and creates the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.UI;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;


public class ActivityView : UIElement
{
    public GameObject ButtonList;
    public Transform OptionsHolder;
    public RectTransform ButtonsContent;
    public RectTransform ButtonsViewport;
    private Dictionary<Type, ActivityButtonWrapper> _buttonList;

    private GameObject _textActivityLabel;

    private void Awake()
    {
        Type = Assets.Scripts.Managers.PanelTypes.Activity;
        // GameObject.Find only returns active objects, so the label must be active when Awake
        // runs, or later calls to SetActivities throw on a null reference.
        _textActivityLabel = GameObject.Find("Wrapper/Text_Activity_Label");
        _buttonList = new Dictionary<Type, ActivityButtonWrapper>();
        // The panel is scaled up 1.5 times in x and y, and z stays at 1.
        transform.localScale = new Vector3(1.5f, 1.5f,1);
    }

    public Transform[] SetActivities(GameState gameState, List<ActionButton> buttons)
    {
        _textActivityLabel.GetComponent<Text>().text = gameState.Scenario.ReadableName + " - " + Localizer.Instance.GetString(StringId.Button_Label_Choose);
        // Each call creates new prefab instances and never removes earlier ones. An entry whose
        // executable type is already in the dictionary replaces the stored wrapper.
        for (var i = 0; i < buttons.Count; i++) {
            var entry = buttons[i];
            var im = Instantiate(KarmaResources.Load<GameObject>(PrefabType.ActivityIconButton));
            im.name = "Button_" + entry.Action.GetType().Name;
            var wrapper = new ActivityButtonWrapper(im.GetComponent<Button>(),
                im.transform.Find("iconHolder/icon").GetComponent<Image>(), im.transform.Find("textHolder/Text").GetComponent<Text>());
            // Kept by the lesson's executable type, which SetButtonActive looks up.
            _buttonList[entry.Action.GetExecutableType()] = wrapper;
            // The cast requires every Action here to be a TeacherLecture. Any other type throws
            // InvalidCastException.
            wrapper.Image.sprite = KarmaUtils.GetTimelineIcon((TeacherLecture)entry.Action);
            wrapper.Text.text = Localizer.Instance.GetString(entry.Action.StringId);
            im.transform.SetParent(ButtonList.transform);
            im.transform.localScale = Vector3.one;
            // entry is declared inside the loop body, so each listener captures its own
            // ActionButton rather than the last one.
            wrapper.Button.onClick.AddListener(() => SelectMethod(entry));
        }

        // GetComponentsInChildren includes ButtonList's own Transform as well as every descendant,
        // and the true argument also includes inactive ones.
        return ButtonList.GetComponentsInChildren<Transform>(true);
    }

    private void CreateLessonButton(Type type, Type resource)
    {
        var ls = Instantiate(KarmaResources.Load<GameObject>(PrefabType.ActivityIconButton));
        var method = ls.GetComponent<MethodButtonView>();
        ls.transform.parent = OptionsHolder.transform;
        method.Init(type, resource);
    }

    private void SelectMethod(ActionButton entry)
    {
        // The match uses exact runtime type equality, so subclasses do not count. If nothing
        // matches, OptionsHolder is just emptied.
        var actionsForLessonType = InterLevelData.UnityGameState.Scenario.RewardingSettings.Actions.Where(action => action.GetType() == entry.Action.GetType()).ToList();
        ListLessonMethodContentParameters(actionsForLessonType, entry);
    }

    private void ListLessonMethodContentParameters(List<BaseAction> actionsForLessonType, ActionButton ab)
    {
        //Delete old ones
        foreach (Transform child in OptionsHolder.transform)
        {
            // Destroy is deferred until the end of the frame, so the old children still exist
            // briefly next to the newly created ones.
            Destroy(child.gameObject);
        }

        foreach ( BaseAction entry in actionsForLessonType)
        {
            CreateParameterButton(entry, ab);
        }
    }

    private void CreateParameterButton(BaseAction actionTemplate, ActionButton ab)
    {
        var ls = Instantiate(KarmaResources.Load<GameObject>(PrefabType.ActivityDetailButton));
        var method = ls.GetComponent<MethodParameterButtonView>();
        BaseAction proto;
        if (actionTemplate!=null)
        {
            proto = actionTemplate.Clone();
        }
        else
        {
            //make sure that if there is no template, we at least know the right class
            proto = ab.Action.Clone();
        }
        // The lesson entry is built from the clone and not from actionTemplate itself.
        // InitializeButton then attaches the button under OptionsHolder.
        method.Init(new FlowEntryLesson(proto));
        method.SetContentLesson(proto.Text);
        method.InitializeButton(OptionsHolder.transform, ab);
    }

    public void SetButtonActive(string buttonName, bool isActive)
    {
        // The type name is built from buttonName: for "Foo" it looks up
        // "Assets.Scripts.Actions.FooExecutable". Without an assembly name, Type.GetType only
        // searches the calling assembly and mscorlib. An unknown name gives null and the call does
        // nothing.
        Type teacherLectureType = System.Type.GetType("Assets.Scripts.Actions."+buttonName+"Executable");

        if (teacherLectureType != null && _buttonList.ContainsKey(teacherLectureType)) { 
            _buttonList[teacherLectureType].Button.gameObject.SetActive(isActive);
        }
    }

    public void FocusShownButton(GameObject go) {
        RectTransform rt = go.GetComponent<RectTransform>();
        // The canvases are forced to update so that the rect sizes and positions read below
        // reflect the latest layout.
        Canvas.ForceUpdateCanvases();

        float h = rt.rect.height;
        float min = ButtonsViewport.rect.yMin;
        // The object's position is treated as its top edge, so its bottom is that y minus its
        // height, both in viewport-local space.
        float sMin = ButtonsViewport.transform.InverseTransformPoint(go.transform.position).y - h;
        float max = ButtonsViewport.rect.yMax;
        float sMax = ButtonsViewport.transform.InverseTransformPoint(go.transform.position).y;


        // Example: the viewport spans y from -200 to 0, the button sits at -180 and its height is
        // 50. sMin is -230, which is below -200, so the content y grows by 30 and the button's
        // bottom lines up with the viewport bottom.
        if (sMin < min) {
            ButtonsContent.anchoredPosition = new Vector2(ButtonsContent.anchoredPosition.x,
                ButtonsContent.anchoredPosition.y - (sMin - min));
        } else if (sMax > max) {
            ButtonsContent.anchoredPosition = new Vector2(ButtonsContent.anchoredPosition.x,
                ButtonsContent.anchoredPosition.y - (sMax - max));
        }
    }
}
