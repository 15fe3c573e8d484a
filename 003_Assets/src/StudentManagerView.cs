/*
 * Panel for the selected student: it shows the name, current state and action buttons, and for
 * spectators in a Photon room also live parameter sliders, trend arrows and a button to stop
 * misbehaviours. SetViewElement stores the avatar and the button list and rebuilds the button
 * objects named Button_Selection_0, 1 and so on. Update reads the avatar each frame and finds
 * those buttons by index to apply each one's Check result. ToggleButtons replaces the Check
 * delegates, so it needs SetViewElement to have run first. The slider, icon and arrow fields are
 * filled only in spectator mode, and Update reads them only then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;

public class StudentManagerView : Assets.Scripts.UI.UIElement
{
    public GameObject ActionButtonHolder;
    public Button StopMisbehavioursButton;
    public GameObject StopButtonTooltip;

    GameObject _textName;
    Text _textState;

    GameObject _textConcentration;
    GameObject _textEnjoy;
    GameObject _textKnowledge;

    ClassroomParamSliderController _concenSlider;
    Image _concenIcon;
    ClassroomParamSliderController _enjoySlider;
    Image _enjoyIcon;
    ClassroomParamSliderController _knowledgeSlider;
    Image _knowledgeIcon;

    /// <summary>
    /// Indexed by trend sign plus one: -1 gives the red arrow, 0 the empty arrow and 1 the green
    /// arrow. A sign outside -1 to 1 throws.
    /// </summary>
    readonly Sprite[] _arrows = new Sprite[3];
    List<ActionButton> _buttons;
    Assets.Scripts.StudentAvatar _displayedAvatar;

    /// <summary>
    /// True only for a spectator in a Photon room; it gates both the extra setup in Awake and the
    /// extra updates in Update.
    /// </summary>
    bool _isSpec;


    void Awake()
    {
        _isSpec = Assets.Scripts.KarmaNetwork.IsSpectator && PhotonNetwork.room != null;
        Type = PanelTypes.StudentManager;


        _textName = GameObject.Find("Text_SelectedStudentName");
        _textState = GameObject.Find("Text_StudentState").GetComponent<Text>();

        if (_isSpec)
        {
            _textConcentration = GameObject.Find("Text_Noise");
            _concenSlider = transform.Find("SliderHolder/con").GetComponent<ClassroomParamSliderController>();
            _concenIcon = transform.Find("SliderHolder/concenarrow").GetComponent<Image>();
            _textEnjoy = GameObject.Find("Text_Energy");
            _enjoySlider = transform.Find("SliderHolder/enj").GetComponent<ClassroomParamSliderController>();
            _enjoyIcon = transform.Find("SliderHolder/enjoyarrow").GetComponent<Image>();
            _textKnowledge = GameObject.Find("Text_Attention");
            _knowledgeSlider = transform.Find("SliderHolder/kno").GetComponent<ClassroomParamSliderController>();
            _knowledgeIcon = transform.Find("SliderHolder/knowarrow").GetComponent<Image>();

            _arrows[0] = Assets.Scripts.KarmaResources.Load<Sprite>(Assets.Scripts.PrefabType.ArrowRed);
            _arrows[1] = Assets.Scripts.KarmaResources.Load<Sprite>(Assets.Scripts.ResourceType.ArrowEmpty);
            _arrows[2] = Assets.Scripts.KarmaResources.Load<Sprite>(Assets.Scripts.PrefabType.ArrowGreen);

            // Closes this panel before sending the stop command, and does nothing when no student
            // is shown.
            StopMisbehavioursButton.onClick.AddListener(() =>
            {
                if (_displayedAvatar != null)
                {
                    KarmaManagers.InterfaceManager.CloseWindow(PanelTypes.StudentManager, null);
                    _displayedAvatar.StopMisbehavioursCommand();
                }
            });

            StopButtonTooltip.GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.TEXT_MISBEHAVIOURS_STOPBUTTON_TOOLTIP);

            // The tooltip starts hidden; the enter and exit handlers show and hide it on hover.
            StopButtonTooltip.SetActive(false);
        }
    }


    public void OnStopButtonEnter()
    {
        StopButtonTooltip.SetActive(true);
    }
    public void OnStopButtonExit()
    {
        StopButtonTooltip.SetActive(false);
    }

    /// <summary>
    /// Buttons whose action's executable type name is in buttonExecs get Check returning isEnabled;
    /// all others get the opposite. Example: isEnabled false with one listed type disables that
    /// type's buttons and enables every other button. Update applies the result on the next frame.
    /// </summary>
    public override void ToggleButtons(bool isEnabled, List<string> buttonExecs)
    {
        foreach (var button in _buttons)
        {
            if (buttonExecs.Contains(KarmaUtils.GetExecutableType(button.Action).Name))
            {
                button.Check = () => isEnabled;
            }
            else
            {
                button.Check = () => !isEnabled;
            }
        }
    }

    public override void SetViewElement(Assets.Scripts.StudentAvatar sa, List<ActionButton> buttons)
    {
        _displayedAvatar = sa;
        _buttons = buttons;

        _textName.GetComponent<Text>().text = sa.Student.Name;
        //Destroy and recreate buttons
        foreach (Transform child in this.ActionButtonHolder.transform)
        {
            Destroy(child.gameObject);
        }

        var buttonIndex = 0;
        foreach (var button in buttons)
        {
            var actionButtonFab = Assets.Scripts.KarmaResources.Load<GameObject>(Assets.Scripts.PrefabType.StudentPanelActionButton);
            var cloned = GameObject.Instantiate(actionButtonFab);

            if (cloned != null)
            {
                if (cloned.GetComponent<Button>() != null)
                {
                    Button btn = cloned.GetComponent<Button>();
                    Text txt = cloned.transform.Find("bt").GetComponent<Text>();
                    txt.text = button.Name;
                    // Text is drawn at 20 percent alpha when the button is not interactable;
                    // Update keeps this in step afterwards.
                    txt.color = new Color(1f, 1f, 1f, btn.interactable ? 1f : 0.2f);

                    // Copies the delegate into a local so the listener calls this button's
                    // handler, not the loop's last one.
                    var action = button.OnSelected;

                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() => action());
                }
            }

            // The name carries the button's index into _buttons; Update relies on it to match each
            // object to its Check delegate.
            cloned.name = "Button_Selection_" + buttonIndex++;
            cloned.transform.SetParent(ActionButtonHolder.transform);
        }
    }

    void Update()
    {
        if(_displayedAvatar != null)
        {
            // Only a misbehaviour at the head of CurrentActions is shown as the state; any other
            // action leaves the text empty.
            if (_displayedAvatar.CurrentActions.Any() && _displayedAvatar.CurrentActions[0].Action.IsMisbehaviour)
            {
                _textState.text = Localizer.Instance.GetString(_displayedAvatar.CurrentActions[0].Action.StringId);
            }
            else
            {
                _textState.text = string.Empty;
            }

            if (_isSpec)
            {
                MindSnapshot snap = _displayedAvatar.Student.GetMindSnapshot();

                _concenSlider.Value = snap.Concentration;
                _concenIcon.sprite = _arrows[_displayedAvatar.VisibleStats.ConcentrationSign + 1];
                _enjoySlider.Value = snap.Enjoyment;
                _enjoyIcon.sprite = _arrows[_displayedAvatar.VisibleStats.EnjoymentSign + 1];
                _knowledgeSlider.Value = snap.Knowledge;
                _knowledgeIcon.sprite = _arrows[_displayedAvatar.VisibleStats.KnowledgeSign + 1];

                // Values are floored for display, so 72.9 shows as 72 after the label and " %".
                _textConcentration.GetComponent<Text>().text = Localizer.Instance.GetString(StringId.TEXT_CONCENTRATION_LABEL) + " %" + (int)Math.Floor(_concenSlider.Value);
                _textEnjoy.GetComponent<Text>().text = Localizer.Instance.GetString(StringId.TEXT_ENJOYMENT_LABEL) + " %" + (int)Math.Floor(_enjoySlider.Value);
                _textKnowledge.GetComponent<Text>().text = Localizer.Instance.GetString(StringId.TEXT_KNOWLEDGE_LABEL) + " %" + (int)Math.Floor(_knowledgeSlider.Value);

                // Spectators overwrite the state set above with the avatar's displayed action
                // name.
                _textState.text = _displayedAvatar.DisplayedActionName;
            }
            for (var i = 0; i < _buttons.Count; i++)
            {
                var btnGo = ActionButtonHolder.transform.Find("Button_Selection_" + i);
                if (btnGo != null)
                {
                    if (btnGo.GetComponent<Button>() != null)
                    {
                        Button btn = btnGo.GetComponent<Button>();
                        // Check is called twice per frame, once for interactable and once for
                        // enabled.
                        btn.interactable = _buttons[i].Check();

                        Text txt = btnGo.transform.Find("bt").GetComponent<Text>();

                        txt.color = new Color(1f, 1f, 1f, btn.interactable ? 1f : 0.2f);

                        btn.enabled = _buttons[i].Check();
                    }
                }
            }
        }
        
    }
}
