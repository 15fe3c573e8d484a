/*
 * Runs a cable-matching panel: a cable image follows the mouse, and clicking one of three plug
 * buttons shows either a success or a retry message. SetCorrectAnswer decides which button counts
 * as correct for USB, Ethernet or HDMI and gives the cursor that cable's sprite. SetPlugs also
 * routes each button, by position, to an ActionButton. Awake reads the authored layout to derive a
 * minimum width and height, which ResizeElement enforces and also uses to scale the spacing
 * between the plug buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;
using Assets.Scripts.Managers;
using System.Collections.Generic;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LectureFlowNamespace;

public class CablePanelView : UIElement
{
    /// <summary>
    /// Minimum spacing between the buttons of the horizontal layout
    /// </summary>
    private const int MIN_BUTTON_SPACING = 5;

    TeacherAction teacherAction;

    private Text text;
    private string correctAnswer;
    
    private Button button1;

    private Button button2;

    private Button button3;
    
    /// <summary>
    /// Cable text
    /// </summary>
    private RectTransform _cableText;
    /// <summary>
    /// Buttons holder
    /// </summary>
    RectTransform _buttons;

    HorizontalLayoutGroup _buttonLayout;

    float _baseSpacing;

    int _minWidth;
    /// <summary>
    /// minimum height of cable
    /// </summary>
    int _minHeight;

    Rect _rect;

    List<ActionButton> _actions;

    [SerializeField]
    private GameObject _cursor;

    [SerializeField]
    private GameObject _appHolder;

    private void Awake()
    {
        IsWindow = true;
        Type = PanelTypes.CablePanel;

        // Captured once in Awake as the authored size; later resizes are measured against it.
        _rect = GetComponent<RectTransform>().rect;

        text = transform.Find("Image_Mask/Panel/CableText").GetComponent<Text>();

        button1 = transform.Find("Image_Mask/Panel/Buttons/Plug1Button").GetComponent<Button>();

        button2 = transform.Find("Image_Mask/Panel/Buttons/Plug2Button").GetComponent<Button>();

        button3 = transform.Find("Image_Mask/Panel/Buttons/Plug3Button").GetComponent<Button>();

        _cableText = transform.Find("Image_Mask/Panel/CableText").GetComponent<RectTransform>();

        _buttons = transform.Find("Image_Mask/Panel/Buttons").GetComponent<RectTransform>();

        _buttonLayout = _buttons.GetComponent<HorizontalLayoutGroup>();

        // The authored spacing, kept as the base value that ResizeElement scales.
        _baseSpacing = _buttonLayout.spacing;

        // MIN_BUTTON_SPACING is an int and spacing is a float, so this is float division. With an
        // authored spacing of 20 the ratio is 0.25, so a 400-wide panel gets a minimum width of
        // 100. At that width, ResizeElement's scaling yields exactly 5 units of spacing.
        var percent = MIN_BUTTON_SPACING / _buttonLayout.spacing;
        //calculate minimum width
        _minWidth = (int)(_rect.width * percent);
        // The minimum height fits the text and the button row plus a 6-unit margin.
        _minHeight = (int)(_cableText.rect.height + _buttons.rect.height + 6);


        
    }

    public void SetText(string text)
    {
        this.text.text = text;
    }

    public void SetPlugs(List<ActionButton> actions)
    {
        _actions = actions;
        FixPlugs();
    }

    /// <summary>
    /// Button n invokes _actions[n - 1], so the list needs at least three entries by the time a
    /// button is clicked.
    /// </summary>
    private void FixPlugs()
    {
        button1.onClick.AddListener(() =>{ _actions[0].OnSelected(); });

        button2.onClick.AddListener(() => { _actions[1].OnSelected(); });

        button3.onClick.AddListener(() => { _actions[2].OnSelected(); });
    }

    public void SetCorrectAnswer(string s)
    {
        correctAnswer = s;
        // USB marks the first button correct, Ethernet the second and HDMI the third. Any other
        // string adds no answer listeners.
        if (s == "USB")
        {
            button1.onClick.AddListener(() => { CorrectAnswer(); });
            button2.onClick.AddListener(() =>{ WrongAnswer(); });
            button3.onClick.AddListener(() =>{ WrongAnswer(); });
        }
        else if (s == "Ethernet")
        {
            button1.onClick.AddListener(() =>{ WrongAnswer(); });
            button2.onClick.AddListener(() => { CorrectAnswer(); });
            button3.onClick.AddListener(() => { WrongAnswer(); });
        }
        else if (s == "HDMI")
        {
            button1.onClick.AddListener(() => { WrongAnswer(); });
            button2.onClick.AddListener(() => { WrongAnswer(); });
            button3.onClick.AddListener(() => { CorrectAnswer(); });
        }
        // This must come after correctAnswer is stored, because InitializeCursor chooses the
        // sprite from it.
        InitializeCursor();

    }

    void WrongAnswer()
    {
        text.text = "Wrong answer please try again";
    }

    void CorrectAnswer()
    {
        text.text = "You did it";
    }

    private void InitializeCursor()
    {
        var cursorMaterial = _cursor.GetComponent<RectTransform>();
        cursorMaterial.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 100);
        cursorMaterial.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 100);

        cursorMaterial.SetAsLastSibling();

        // An unrecognised answer leaves the cursor with whatever sprite it already had.
        if (correctAnswer == "USB")
        {
            _cursor.GetComponent<Image>().sprite = KarmaResources.Load<Sprite>(PrefabType.UsbCableImage);
        }
        else if (correctAnswer == "Ethernet")
        {
            _cursor.GetComponent<Image>().sprite = KarmaResources.Load<Sprite>(PrefabType.EthernetCableImage);
        }
        else if (correctAnswer == "HDMI")
        {
            _cursor.GetComponent<Image>().sprite = KarmaResources.Load<Sprite>(PrefabType.HdmiCableImage);
        }
    }

    public void OnEnter()
    {
        _cursor.SetActive(true);
        // Hides the system cursor while the cable image takes its place.
        Cursor.visible = false;
    }

    public void OnLeave()
    {
        _cursor.SetActive(false);
        Cursor.visible = true;
    }

    void Update()
    {
        if (_cursor != null)
        {
            var temp = Input.mousePosition;
            temp.z = -100;
            _cursor.transform.position = temp;
        }
    }

    /// <summary>
    /// Override that also scales the horizontal layout spacing
    /// </summary>
    /// <param name="width">The new width.</param>
    /// <param name="height">The new height.</param>
    public override Vector2 ResizeElement(float width, float height)
    {

        // When only one dimension is given and the other is -1, the given one is raised to its
        // minimum. If both are given, neither is clamped.
        if (height == -1)
        {
            width = Mathf.Max(_minWidth, width);
        }
        if (width == -1)
        {
            height = Mathf.Max(_minHeight, height);
        }

        // Spacing is set from the authored spacing scaled by the width ratio. For example, a
        // width twice _rect.width gives double the authored spacing.
        if (width != -1)
        {
            // (int)width drops the fraction before dividing, so a width of 799.6 is treated as
            // 799.
            var factor = (int)width / _rect.width;
            _buttonLayout.spacing = _baseSpacing * factor;
        }

        return base.ResizeElement(width, height);
    }
}
