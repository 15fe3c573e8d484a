/*
 * Finds the teacher name label and two tooltip texts by scene object name in Awake and fills them
 * with localized strings. It offers setters for those texts and the same color helpers as the
 * classroom panel. Positive parameters turn green when high or rising, and negative ones turn red.
 * Setters work only after Awake has assigned the fields.
 */
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;

public class PanelBotTeacherParametersController : UIElement
{
  private GameObject teacherName;
  private GameObject buttonAuthoritarianTooltip;
  private GameObject buttonControlTooltip;

  private void Awake()
  {
    // Lookups run once in Awake, so objects renamed or inactive at that moment leave the fields
    // null.
    teacherName = GameObject.Find("Text_TeacherName");
    buttonAuthoritarianTooltip = GameObject.Find("Button_Authoritarian").transform.Find("Text_Tooltip").gameObject;
    buttonControlTooltip = GameObject.Find("Button_ControlOverClass").transform.Find("Text_Tooltip").gameObject;
    // The name shown is a localized default until SetTeacherName is called.
    SetTeacherName(Localizer.Instance.GetString(StringId.DefaultTeacherName));
    SetAuthoritarianTooltip(Localizer.Instance.GetString(StringId.ParameterTeacherAuthoritarianName));
    SetControlTooltip(Localizer.Instance.GetString(StringId.ParameterTeacherControlName));
  }

  private void Update()
  {
  }

  public void SetTeacherName(string newText)
  {
    teacherName.GetComponent<Text>().text = newText;
  }

  public void SetAuthoritarianTooltip(string newText)
  {
    buttonAuthoritarianTooltip.GetComponent<Text>().text = newText;
  }

  public void SetControlTooltip(string newText)
  {
    buttonControlTooltip.GetComponent<Text>().text = newText;
  }

  /// <summary>
  /// Thresholds: below 34 red, below 67 yellow, otherwise green. For example, 20 gives red and 80
  /// gives green.
  /// </summary>
  public void UpdatePositiveParameterColor(Image img, int val)
  {
    if (val < 34)
      img.color = Color.red;
    else if (val < 67)
      img.color = Color.yellow;
    else
      img.color = Color.green;
  }

  /// <summary>
  /// Inverted thresholds: above 66 red, above 33 yellow, otherwise green. For example, 20 gives
  /// green.
  /// </summary>
  public void UpdateNegativeParameterColor(Image img, int val)
  {
    if (val > 66)
      img.color = Color.red;
    else if (val > 33)
      img.color = Color.yellow;
    else
      img.color = Color.green;
  }

  public void UpdatePositiveParameterChange(Image img, ParamStatusType change)
  {
    switch (change)
    {
      case ParamStatusType.DownChange:
        img.color = Color.red;
        break;
      case ParamStatusType.NotChange:
        img.color = Color.yellow;
        break;
      case ParamStatusType.UpChange:
        img.color = Color.green;
        break;
    }
  }

  public void UpdateNegativeParameterChange(Image img, ParamStatusType change)
  {
    switch (change)
    {
      case ParamStatusType.DownChange:
        img.color = Color.green;
        break;
      case ParamStatusType.NotChange:
        img.color = Color.yellow;
        break;
      case ParamStatusType.UpChange:
        img.color = Color.red;
        break;
    }
  }
}
