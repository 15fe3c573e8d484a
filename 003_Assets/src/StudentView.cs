/*
 * Drives the selected-student panel. SetViewElement stores the avatar and its action buttons, then
 * rebuilds one button object per action. Every frame, Update refreshes the misbehaviour text,
 * three stat sliders with trend arrows and percentage labels, and each button's interactable and
 * enabled state from its Check delegate. ToggleButtons only replaces those Check delegates, so its
 * effect shows on the next Update. Subclasses can swap the button prefab or override
 * PopulateActions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;

public class StudentView : UIElement {
    public GameObject ActionButtonHolder;

    private GameObject _textName;
    private Text _textState;

    private GameObject _textConcentration;
    private GameObject _textEnjoy;
    private GameObject _textKnowledge;

    private Scrollbar _actionButtonsScrollBar;

    private ClassroomParamSliderController _concenSlider;
    private Image _concenIcon;
    private ClassroomParamSliderController _enjoySlider;
    private Image _enjoyIcon;
    private ClassroomParamSliderController _knowledgeSlider;
    private Image _knowledgeIcon;
    
    private List<ActionButton> _buttons;
    private StudentAvatar _displayedAvatar;
    
    /// <summary>
    /// Trend arrows are indexed by stat sign + 1: -1 gives red, 0 gives empty, and +1 gives green.
    /// </summary>
    private readonly Sprite[] _arrows = new Sprite[3];

    protected virtual PrefabType ActionButtonPrefabType => PrefabType.StudentPanelActionButton;

    protected virtual void Awake() {
        Type = PanelTypes.Student;

        // The percentage labels are found by name anywhere in the scene. The sliders and arrows
        // are looked up under this panel.
        _textConcentration = GameObject.Find("Text_Noise");
        _concenSlider = this.transform.Find("SliderHolder/con").GetComponent<ClassroomParamSliderController>();
        _concenIcon = this.transform.Find("SliderHolder/concenarrow").GetComponent<Image>();

        _textEnjoy = GameObject.Find("Text_Energy");
        _enjoySlider = this.transform.Find("SliderHolder/enj").GetComponent<ClassroomParamSliderController>();
        _enjoyIcon = this.transform.Find("SliderHolder/enjoyarrow").GetComponent<Image>();

        _textKnowledge = GameObject.Find("Text_Attention");
        _knowledgeSlider = this.transform.Find("SliderHolder/kno").GetComponent<ClassroomParamSliderController>();
        _knowledgeIcon = this.transform.Find("SliderHolder/knowarrow").GetComponent<Image>();

        _actionButtonsScrollBar = this.transform.Find("right/Scroll View/Scrollbar Vertical").GetComponent<Scrollbar>();
        _textName = GameObject.Find("Text_SelectedStudentName");
        _textState = GameObject.Find("Text_StudentState").GetComponent<Text>();

        _arrows[0] = KarmaResources.Load<Sprite>(PrefabType.ArrowRed);
        _arrows[1] = KarmaResources.Load<Sprite>(ResourceType.ArrowEmpty);
        _arrows[2] = KarmaResources.Load<Sprite>(PrefabType.ArrowGreen);
    }

    /// <summary>
    /// _buttons must already be set by SetViewElement. With no names given, every button's Check
    /// returns isEnabled. Otherwise, buttons whose action's executable type name is listed get
    /// isEnabled and all others get its negation. For example, isEnabled false with ["X"] disables
    /// the X-type buttons and enables the rest.
    /// </summary>
    public override void ToggleButtons(bool isEnabled, List<string> buttonExecs) {
        if (buttonExecs == null || buttonExecs.Count == 0) {
            foreach (var b in _buttons) {
                b.Check = () => isEnabled;
            }
        } else {
            foreach (var b in _buttons) {
                if (buttonExecs.Contains(b.Action.GetExecutableType().Name)) {
                    b.Check = () => isEnabled;
                } else {
                    b.Check = () => !isEnabled;
                }
            }
        }
    }

    public override void SetViewElement(StudentAvatar sa, List<ActionButton> buttons) {
        this._displayedAvatar = sa;
        this._buttons = buttons;
        _textName.GetComponent<Text>().text = sa.Student.Name;

        // Removes the previous student's button objects before repopulating.
        foreach (Transform child in ActionButtonHolder.transform) {
            Destroy(child.gameObject);
        }

        PopulateActions(buttons);
    }

    protected virtual void PopulateActions(List<ActionButton> buttons) {
        GameObject activeBtn = KarmaResources.Load<GameObject>(ActionButtonPrefabType);

        for (int i = 0; i < buttons.Count; i++) {
            GameObject o = Instantiate(activeBtn);
            o.name = "Button_Selection_" + i;
            if (o != null && o.GetComponent<Button>() != null) {
                Button bt = o.GetComponent<Button>();

                // Check is evaluated here for interactable, for the Animator "Enabled" flag, and
                // for enabled. Update later refreshes interactable and enabled, but not the
                // Animator flag.
                bt.interactable = buttons[i].Check();
                o.GetComponent<Animator>().SetBool("Enabled", buttons[i].Check());
                bt.enabled = buttons[i].Check();

                Text btText = o.transform.Find("bt").GetComponent<Text>();

                btText.text = buttons[i].Name;
                // Non-interactable buttons get white text at 20% alpha.
                btText.color = new Color(1, 1, 1, bt.interactable ? 1 : .2f);
                // Held in a local so the listener calls the delegate captured when the button was
                // built. Earlier listeners are removed first.
                Action action = buttons[i].OnSelected;
                bt.onClick.RemoveAllListeners();
                bt.onClick.AddListener(() => action());
            }

            o.transform.SetParent(ActionButtonHolder.transform);
        }

        // Sets the scrollbar to 1 after the list is rebuilt.
        _actionButtonsScrollBar.value = 1;
    }

    private void Update() {
        if (this._displayedAvatar != null) {
            // Shows the localized name of the first current action only when that action is a
            // misbehaviour. Otherwise the text is cleared.
            _textState.text = _displayedAvatar.CurrentActions.Any() && _displayedAvatar.CurrentActions[0].Action.IsMisbehaviour ? Localizer.Instance.GetString(_displayedAvatar.CurrentActions[0].Action.StringId) : string.Empty;

            var state = _displayedAvatar.Student.GetMindSnapshot();

            _concenSlider.Value = state.Concentration;
            // The sign is used as -1, 0 or +1, and adding 1 maps it to the _arrows index.
            _concenIcon.sprite = _arrows[_displayedAvatar.VisibleStats.ConcentrationSign + 1];

            _enjoySlider.Value = state.Enjoyment;
            _enjoyIcon.sprite = _arrows[_displayedAvatar.VisibleStats.EnjoymentSign + 1];

            _knowledgeSlider.Value = state.Knowledge;
            _knowledgeIcon.sprite = _arrows[_displayedAvatar.VisibleStats.KnowledgeSign + 1];

            // Each label shows the localized stat name, then " %", then the floored slider value.
            // For example, 72.8 gives "%72".
            _textConcentration.GetComponent<Text>().text = Localizer.Instance.GetString(StringId.Concentration) + " %" + (int) Math.Floor(_concenSlider.Value);
            _textEnjoy.GetComponent<Text>().text = Localizer.Instance.GetString(StringId.Energy) + " %" + (int) Math.Floor(_enjoySlider.Value);
            _textKnowledge.GetComponent<Text>().text = Localizer.Instance.GetString(StringId.Attention) + " %" + (int) Math.Floor(_knowledgeSlider.Value);

            // Walks _buttons by index and skips any index with no matching button object.
            for (var i = 0; i < _buttons.Count; i++) {
                // Looks up buttons under ActionButtonHolder by the names PopulateActions gives
                // them.
                Transform obj = ActionButtonHolder.transform.Find("Button_Selection_" + i);
                if (obj != null && obj.GetComponent<Button>() != null) {
                    var bt = obj.GetComponent<Button>();

                    bt.interactable = _buttons[i].Check();
                    Text btText = obj.transform.Find("bt").GetComponent<Text>();

                    btText.color = new Color(1, 1, 1, bt.interactable ? 1 : .2f);

                    bt.enabled = _buttons[i].Check();

                }
            }
        }
    }
}
