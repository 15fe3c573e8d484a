/*
 * Displays ten class and teacher statistics, each as a localized label followed by " %" and the
 * matching ui_ field, and tints their icons red, yellow or green by value. Awake finds every text
 * object by its scene name and writes the first texts. Other code then sets the public ui_ fields
 * and calls UpdateAverageView to refresh the texts and UpdateAverageParameterIconColors to retint
 * the icons. The tint rules come in two mirrored forms: one where a high value is good, and one
 * where a high value is bad.
 */
using Assets.Scripts;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using System;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Managers;
using UnityEngine.SceneManagement;

public class ParametersView : UIElement
{
    /// <summary>
    /// These label objects are looked up by name once in Awake, and the setters below write to
    /// their Text components, so each named object must exist in the scene when Awake runs.
    /// </summary>
    GameObject textParametersLabel = null;
    GameObject textAuthoritarianAvg = null;
    GameObject textControlAvg = null;

    GameObject textNoiseAvg = null;
    GameObject textEnergyAvg = null;
    GameObject textAttentionAvg = null;
    GameObject textDisruptiveAvg = null;
    GameObject textInvolvementAvg = null;
    GameObject textTemperAvg = null;
    GameObject textRespectAvg = null;
    GameObject textUnderstandAvg = null;

    /// <summary>
    /// Public so other code can write them, but hidden from the inspector; they are the only source
    /// of the numbers shown and of the icon colours.
    /// </summary>
    [HideInInspector]
    public int ui_AuthoritarianStyle;
    [HideInInspector]
    public int ui_ControlOverClass;
    [HideInInspector]
    public int ui_Noise;
    [HideInInspector]
    public int ui_Energy;
    [HideInInspector]
    public int ui_Attention;
    [HideInInspector]
    public int ui_DisruptiveTalking;
    [HideInInspector]
    public int ui_Involvement;
    [HideInInspector]
    public int ui_Temper;
    [HideInInspector]
    public int ui_RespectTeacher;
    [HideInInspector]
    public int ui_UnderstandLesson;

    void Awake()
    {
        Type = Assets.Scripts.Managers.PanelTypes.Parameters;

        textParametersLabel = GameObject.Find("Text_Parameters_Label");

        textAuthoritarianAvg = GameObject.Find("Text_Authoritarian_Avg");
        textControlAvg = GameObject.Find("Text_Control_Avg");

        textNoiseAvg = GameObject.Find("Text_Noise_Avg");
        textEnergyAvg = GameObject.Find("Text_Energy_Avg");
        textAttentionAvg = GameObject.Find("Text_Attention_Avg");
        textDisruptiveAvg = GameObject.Find("Text_Disruptive_Avg");
        textInvolvementAvg = GameObject.Find("Text_Involvement_Avg");
        textTemperAvg = GameObject.Find("Text_Temper_Avg");
        textRespectAvg = GameObject.Find("Text_Respect_Avg");
        textUnderstandAvg = GameObject.Find("Text_Understand_Avg");

        //texts
        SetTextParametersLabel(Localizer.Instance.GetString(StringId.StatisticsHeader));

        // These texts use whatever values the ui_ fields hold when Awake runs, so the numbers
        // shown may be stale until UpdateAverageView is called. For example, a noise value of 42
        // shows as the noise label followed by " %42".
        SetTextAuthoritarianAvg(Localizer.Instance.GetString(StringId.AuthoritarianStyleStat) + " %" + ui_AuthoritarianStyle);
        SetTextControlAvg(Localizer.Instance.GetString(StringId.ControlOverClassStat) + " %" + ui_ControlOverClass);

        SetTextNoiseAvg(Localizer.Instance.GetString(StringId.NoiseStat) + " %" + ui_Noise);
        SetTextEnergyAvg(Localizer.Instance.GetString(StringId.EnergyStat) + " %" + ui_Energy);
        SetTextAttentionAvg(Localizer.Instance.GetString(StringId.AttentionStat) + " %" + ui_Attention);
        SetTextDisruptiveAvg(Localizer.Instance.GetString(StringId.DisruptiveTalkingStat) + " %" + ui_DisruptiveTalking);
        SetTextInvolvementAvg(Localizer.Instance.GetString(StringId.InvolvementStat) + " %" + ui_Involvement);
        SetTextTemperAvg(Localizer.Instance.GetString(StringId.TemperStat) + " %" + ui_Temper);
        SetTextRespectAvg(Localizer.Instance.GetString(StringId.RespectTeacherStat) + " %" + ui_RespectTeacher);
        SetTextUnderstandAvg(Localizer.Instance.GetString(StringId.UnderstandLessonStat) + " %" + ui_UnderstandLesson);
    }

    void Update()
    {

    }

    public void SetTextParametersLabel(string newText)
    {
        // Only the header setter checks that a Text component is present before writing.
        if (textParametersLabel.GetComponent<Text>() != null)
        {
            textParametersLabel.GetComponent<Text>().text = newText;
        }
    }

    public void SetTextAuthoritarianAvg(string newText)
    {
        textAuthoritarianAvg.GetComponent<Text>().text = newText;
    }

    public void SetTextControlAvg(string newText)
    {
        textControlAvg.GetComponent<Text>().text = newText;
    }

    public void SetTextNoiseAvg(string newText)
    {
        textNoiseAvg.GetComponent<Text>().text = newText;
    }

    public void SetTextEnergyAvg(string newText)
    {
        textEnergyAvg.GetComponent<Text>().text = newText;
    }

    public void SetTextAttentionAvg(string newText)
    {
        textAttentionAvg.GetComponent<Text>().text = newText;
    }

    public void SetTextDisruptiveAvg(string newText)
    {
        textDisruptiveAvg.GetComponent<Text>().text = newText;
    }

    public void SetTextInvolvementAvg(string newText)
    {
        textInvolvementAvg.GetComponent<Text>().text = newText;
    }

    public void SetTextTemperAvg(string newText)
    {
        textTemperAvg.GetComponent<Text>().text = newText;
    }

    public void SetTextRespectAvg(string newText)
    {
        textRespectAvg.GetComponent<Text>().text = newText;
    }

    public void SetTextUnderstandAvg(string newText)
    {
        textUnderstandAvg.GetComponent<Text>().text = newText;
    }

    /// <summary>
    /// Rebuilds the header and all ten lines exactly as Awake did; because it asks the Localizer
    /// again, it also picks up any change of language.
    /// </summary>
    public void UpdateAverageView()
    {
        SetTextParametersLabel(Localizer.Instance.GetString(StringId.StatisticsHeader));

        SetTextAuthoritarianAvg(Localizer.Instance.GetString(StringId.AuthoritarianStyleStat) + " %" + ui_AuthoritarianStyle);
        SetTextControlAvg(Localizer.Instance.GetString(StringId.ControlOverClassStat) + " %" + ui_ControlOverClass);

        SetTextNoiseAvg(Localizer.Instance.GetString(StringId.NoiseStat) + " %" + ui_Noise);
        SetTextEnergyAvg(Localizer.Instance.GetString(StringId.EnergyStat) + " %" + ui_Energy);
        SetTextAttentionAvg(Localizer.Instance.GetString(StringId.AttentionStat) + " %" + ui_Attention);
        SetTextDisruptiveAvg(Localizer.Instance.GetString(StringId.DisruptiveTalkingStat) + " %" + ui_DisruptiveTalking);
        SetTextInvolvementAvg(Localizer.Instance.GetString(StringId.InvolvementStat) + " %" + ui_Involvement);
        SetTextTemperAvg(Localizer.Instance.GetString(StringId.TemperStat) + " %" + ui_Temper);
        SetTextRespectAvg(Localizer.Instance.GetString(StringId.RespectTeacherStat) + " %" + ui_RespectTeacher);
        SetTextUnderstandAvg(Localizer.Instance.GetString(StringId.UnderstandLessonStat) + " %" + ui_UnderstandLesson);
    }

    /// <summary>
    /// Refreshes the texts through UpdateAverageView, with the values taken from the ui_ fields.
    /// </summary>
    public void UpdateAverageButtonValues(TeacherParams teacherParams)
    {
        UpdateAverageView();
    }

    public void UpdateAverageParameterIconColors()
    {
        // The icons are found by name on every call instead of being cached like the texts. Noise,
        // disruptive talking, temper and authoritarian style are tinted with the high-is-bad rule;
        // the other six use the high-is-good rule.
        UpdateNegativeParameterColor(GameObject.Find("Image_Noise_Avg").GetComponent<Image>(), ui_Noise);
        UpdatePositiveParameterColor(GameObject.Find("Image_Energy_Avg").GetComponent<Image>(), ui_Energy);
        UpdatePositiveParameterColor(GameObject.Find("Image_Attention_Avg").GetComponent<Image>(), ui_Attention);
        UpdateNegativeParameterColor(GameObject.Find("Image_Disruptive_Avg").GetComponent<Image>(), ui_DisruptiveTalking);
        UpdatePositiveParameterColor(GameObject.Find("Image_Involvement_Avg").GetComponent<Image>(), ui_Involvement);
        UpdateNegativeParameterColor(GameObject.Find("Image_Temper_Avg").GetComponent<Image>(), ui_Temper);
        UpdatePositiveParameterColor(GameObject.Find("Image_Respect_Avg").GetComponent<Image>(), ui_RespectTeacher);
        UpdatePositiveParameterColor(GameObject.Find("Image_Understand_Avg").GetComponent<Image>(), ui_UnderstandLesson);
        UpdateNegativeParameterColor(GameObject.Find("Image_Authoritarian_Avg").GetComponent<Image>(), ui_AuthoritarianStyle);
        UpdatePositiveParameterColor(GameObject.Find("Image_Control_Avg").GetComponent<Image>(), ui_ControlOverClass);
    }

    /// <summary>
    /// For whole numbers the bands are 0–33 red, 34–66 yellow, and 67 and above green; for example,
    /// 33 is red and 34 is yellow.
    /// </summary>
    public void UpdatePositiveParameterColor(Image img, int val)
    {
        if (val < 34)
        {
            img.color = Color.red;
        }
        else if (val < 67)
        {
            img.color = Color.yellow;
        }
        else
        {
            img.color = Color.green;
        }
    }

    public void UpdateNegativeParameterColor(Image img, int val)
    {
        // Mirrors UpdatePositiveParameterColor on the same bands: 67 and above is red, 34–66 is
        // yellow, and 33 and below is green. So 50 is yellow under either rule, while 70 is green
        // for a high-is-good statistic but red here.
        if (val > 66)
        {
            img.color = Color.red;
            return;
        }
        if (val > 33)
        {
            img.color = Color.yellow;
            return;
        }
        img.color = Color.green;
    }
}
