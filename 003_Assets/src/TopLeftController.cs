/*
 * Drives the three classroom gauges (concentration, enjoyment, knowledge) in the top-left corner.
 * Start finds each gauge's arrow Image, its Animator and its red and green background glows by
 * fixed child paths, loads three arrow sprites and sets localized labels, leaving the arrows
 * hidden. UpdateSliders copies a teacher avatar's averages into the param widgets. It turns each
 * visible sign into an index that both picks the arrow sprite and drives that gauge's bar-control
 * switch, which starts or stops the animator and chooses the glow. ClearArrows hides arrows and
 * glows again and resets arrow scale, while FillSliders only sets all three values to 100.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;

public class TopLeftController : UIElement
{
    /// <summary>
    /// Bar widgets that receive the avatar's averages; they are assigned outside this script, and
    /// UpdateSliders checks only the concentration one before using all three.
    /// </summary>
    public ClassroomParamUIController ConcentrationParamUI, EnjoymentParamUI, KnowledgeParamUI;

    /// <summary>
    /// Animators on the arrow images; their enabled flag is what the bar-control methods read to
    /// tell whether a gauge is currently showing a non-neutral sign.
    /// </summary>
    private Animator _concentAnimation, _enjoymentAnimation, _knowledgeAnimation;
    private GameObject _concentRedGlow, _concentGreenGlow, _enjoymentRedGlow, _enjoymentGreenGlow, _knowledgeRedGlow, _knowledgeGreenGlow;
    private Image _concenIcon, _enjoyIcon, _knowIcon;

    /// <summary>
    /// Sign plus one, so 0 is negative, 1 neutral and 2 positive; each value is used both as a
    /// switch case and as an index into _arrows.
    /// </summary>
    private int _concImageIndex, _enjoymentImageIndex, _knowledgeImageIndex;

    /// <summary>
    /// Ordered to match those indices: red for negative, empty for neutral, green for positive.
    /// </summary>
    private readonly Sprite[] _arrows = new Sprite[3];

    private void Start()
    {
        // These paths are fixed child names under this object; if the hierarchy is renamed, Find
        // returns null and Start throws here.
        _concenIcon = transform.Find("SliderHolder/Concentration/arrow").GetComponent<Image>();
        _enjoyIcon = transform.Find("SliderHolder/Enjoyment/arrow").GetComponent<Image>();
        _knowIcon = transform.Find("SliderHolder/Knowledge/arrow").GetComponent<Image>();

        _concentAnimation = _concenIcon.GetComponent<Animator>();
        _enjoymentAnimation = _enjoyIcon.GetComponent<Animator>();
        _knowledgeAnimation = _knowIcon.GetComponent<Animator>();

        // Each glow is a sibling of its arrow, reached through the arrow's parent.
        _concentRedGlow = _concenIcon.transform.parent.Find("Background_Red").gameObject;
        _concentGreenGlow = _concenIcon.transform.parent.Find("Background_Green").gameObject;

        _enjoymentRedGlow = _enjoyIcon.transform.parent.Find("Background_Red").gameObject;
        _enjoymentGreenGlow = _enjoyIcon.transform.parent.Find("Background_Green").gameObject;

        _knowledgeRedGlow = _knowIcon.transform.parent.Find("Background_Red").gameObject;
        _knowledgeGreenGlow = _knowIcon.transform.parent.Find("Background_Green").gameObject;

        // Two sprites are keyed by PrefabType and one by ResourceType, all passed to the same
        // loader.
        _arrows[0] = KarmaResources.Load<Sprite>(Assets.Scripts.PrefabType.ArrowRed);
        _arrows[1] = KarmaResources.Load<Sprite>(ResourceType.ArrowEmpty);
        _arrows[2] = KarmaResources.Load<Sprite>(Assets.Scripts.PrefabType.ArrowGreen);

        // Labels are set once here from the localizer's current language.
        transform.Find("SliderHolder/Concentration/arrow").parent.Find("GameObject/ConcTextBar/concentext").GetComponent<Text>()
            .text = Localizer.Instance.GetString(StringId.TopLeftController_Concentration);

        transform.Find("SliderHolder/Enjoyment/arrow").parent.Find("GameObject/EnjoyTextBar/enjoytext").GetComponent<Text>()
            .text = Localizer.Instance.GetString(StringId.TopLeftController_Enjoyment);

        transform.Find("SliderHolder/Knowledge/arrow").parent.Find("GameObject/KnowTextBar/knowtext").GetComponent<Text>()
            .text = Localizer.Instance.GetString(StringId.TopLeftController_Knowledge);

        // Arrows stay hidden until the first UpdateSliders call supplies a sign.
        _concenIcon.gameObject.SetActive(false);
        _enjoyIcon.gameObject.SetActive(false);
        _knowIcon.gameObject.SetActive(false);

        // Increasing UI-size for better usability on mobile
        transform.localScale = new Vector3(1.2f, 1.2f, 1f);
    }

    public void UpdateSliders(TeacherAvatar ta)
    {
        // When the concentration widget is missing or destroyed, the whole update is skipped,
        // including arrows and glows.
        if (!ConcentrationParamUI)
        {
            return;
        }

        ConcentrationParamUI.Value = ta.Teacher.TeacherParams.ConcentrationAvg;
        EnjoymentParamUI.Value = ta.Teacher.TeacherParams.EnjoymentAvg;
        KnowledgeParamUI.Value = ta.Teacher.TeacherParams.KnowledgeAvg;

        // Example: a sign of -1 gives index 0, which selects the red arrow here and the negative
        // branch in the bar control.
        _concImageIndex = ta.VisibleStats.ConcentrationSign + 1;
        _enjoymentImageIndex = ta.VisibleStats.EnjoymentSign + 1;
        _knowledgeImageIndex = ta.VisibleStats.KnowledgeSign + 1;

        // The bar-control methods switch state when the animator state changes or the sign flips.
        // Repeated calls with the same sign leave the glows as they are.
        ConcentrationBarControl();
        EnjoymentBarControl();
        KnowledgeBarControl();

        _concenIcon.sprite = _arrows[_concImageIndex];
        _enjoyIcon.sprite = _arrows[_enjoymentImageIndex];
        _knowIcon.sprite = _arrows[_knowledgeImageIndex];

        // Arrows are shown on every update, including neutral, where the empty sprite is used.
        _concenIcon.gameObject.SetActive(true);
        _enjoyIcon.gameObject.SetActive(true);
        _knowIcon.gameObject.SetActive(true);
    }

    public void FillSliders()
    {
        // Only the bar values change; arrows, glows and animators keep their current state.
        ConcentrationParamUI.Value = 100f;
        EnjoymentParamUI.Value = 100f;
        KnowledgeParamUI.Value = 100f;
    }

    /// <summary>
    /// Treats one gauge as a small state machine keyed on the animator's enabled flag: off means
    /// neutral with no glow, on means one glow is lit.
    /// </summary>
    private void ConcentrationBarControl()
    {
        switch (_concImageIndex)
        {
            case 0: //Negative
                // The glow is switched on when the animator goes from off to on. A move
                // straight from positive to negative leaves the animator on, so the green glow
                // is swapped for the red one.
                if (!_concentAnimation.enabled)
                {
                    _concentAnimation.enabled = true;
                    _concentRedGlow.SetActive(true);
                }
                else if (_concentGreenGlow.activeSelf)
                {
                    _concentGreenGlow.SetActive(false);
                    _concentRedGlow.SetActive(true);
                }
                break;
            case 1: //Neutral
                // Neutral stops the animator and turns off both glows; the scale reset is needed
                // because a disabled Animator leaves its last animated values on the transform.
                if (_concentAnimation.enabled)
                {
                    _concentAnimation.enabled = false;
                    _concentRedGlow.SetActive(false);
                    _concentGreenGlow.SetActive(false);
                    _concentAnimation.transform.localScale = Vector3.one;
                }
                break;
            case 2: //Positive
                if (!_concentAnimation.enabled)
                {
                    _concentAnimation.enabled = true;
                    _concentGreenGlow.SetActive(true);
                }
                else if (_concentRedGlow.activeSelf)
                {
                    _concentRedGlow.SetActive(false);
                    _concentGreenGlow.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Same state machine as ConcentrationBarControl, applied to the enjoyment arrow, animator and
    /// glows.
    /// </summary>
    private void EnjoymentBarControl()
    {
        switch (_enjoymentImageIndex)
        {
            case 0: //Negative
                if (!_enjoymentAnimation.enabled)
                {
                    _enjoymentAnimation.enabled = true;
                    _enjoymentRedGlow.SetActive(true);
                }
                else if (_enjoymentGreenGlow.activeSelf)
                {
                    _enjoymentGreenGlow.SetActive(false);
                    _enjoymentRedGlow.SetActive(true);
                }
                break;
            case 1:
                if (_enjoymentAnimation.enabled)
                {
                    _enjoymentAnimation.enabled = false;
                    _enjoymentRedGlow.SetActive(false);
                    _enjoymentGreenGlow.SetActive(false);
                    _enjoymentAnimation.transform.localScale = Vector3.one;
                }
                break;
            case 2: //Positive
                if (!_enjoymentAnimation.enabled)
                {
                    _enjoymentAnimation.enabled = true;
                    _enjoymentGreenGlow.SetActive(true);
                }
                else if (_enjoymentRedGlow.activeSelf)
                {
                    _enjoymentRedGlow.SetActive(false);
                    _enjoymentGreenGlow.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Same state machine as ConcentrationBarControl, applied to the knowledge arrow, animator and
    /// glows.
    /// </summary>
    private void KnowledgeBarControl()
    {
        switch (_knowledgeImageIndex)
        {
            case 0: //Negative
                if (!_knowledgeAnimation.enabled)
                {
                    _knowledgeAnimation.enabled = true;
                    _knowledgeRedGlow.SetActive(true);
                }
                else if (_knowledgeGreenGlow.activeSelf)
                {
                    _knowledgeGreenGlow.SetActive(false);
                    _knowledgeRedGlow.SetActive(true);
                }
                break;
            case 1:
                if (_knowledgeAnimation.enabled)
                {
                    _knowledgeAnimation.enabled = false;
                    _knowledgeRedGlow.SetActive(false);
                    _knowledgeGreenGlow.SetActive(false);
                    _knowledgeAnimation.transform.localScale = Vector3.one;
                }
                break;
            case 2: //Positive
                if (!_knowledgeAnimation.enabled)
                {
                    _knowledgeAnimation.enabled = true;
                    _knowledgeGreenGlow.SetActive(true);
                }
                else if (_knowledgeRedGlow.activeSelf)
                {
                    _knowledgeRedGlow.SetActive(false);
                    _knowledgeGreenGlow.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Hides the arrows and all six glows and restores arrow scale, but leaves each animator's
    /// enabled flag as it was, so the bar-control methods still see a gauge as non-neutral on the
    /// next update.
    /// </summary>
    public void ClearArrows()
    {
        _concenIcon.gameObject.SetActive(false);
        _enjoyIcon.gameObject.SetActive(false);
        _knowIcon.gameObject.SetActive(false);

        _concentRedGlow.SetActive(false);
        _concentGreenGlow.SetActive(false);

        _enjoymentRedGlow.SetActive(false);
        _enjoymentGreenGlow.SetActive(false);

        _knowledgeRedGlow.SetActive(false);
        _knowledgeGreenGlow.SetActive(false);

        _concentAnimation.transform.localScale = Vector3.one;
        _enjoymentAnimation.transform.localScale = Vector3.one;
        _knowledgeAnimation.transform.localScale = Vector3.one;
    }
}
