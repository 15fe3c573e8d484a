/*
 * Finds a classroom label and eight tooltip texts by scene object name in Awake. It fills them
 * with a fixed classroom id and localized parameter names. It also exposes a setter for each text,
 * plus helpers that tint an Image by a value or by a change direction. The "positive" helpers
 * treat high values as good and the "negative" ones invert that. The fields stay null until Awake
 * runs, so every setter depends on Awake having completed first.
 */
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;

public class PanelBotClassroomParametersController : UIElement
{
  private GameObject classroomID;
  private GameObject buttonNoiseTooltip;
  private GameObject buttonEnergyTooltip;
  private GameObject buttonAttentionTooltip;
  private GameObject buttonDisruptiveTooltip;
  private GameObject buttonInvolvementTooltip;
  private GameObject buttonTemperTooltip;
  private GameObject buttonRespectTooltip;
  private GameObject buttonUnderstandTooltip;

  private void Awake()
  {
    // GameObject.Find searches only active objects by name, so each object must exist and be
    // active when Awake runs. A missing button makes the chained transform access throw.
    classroomID = GameObject.Find("Text_ClassroomID");
    // Each tooltip is the child named Text_Tooltip under its button, not the button itself.
    buttonNoiseTooltip = GameObject.Find("Button_Noise_Avg").transform.Find("Text_Tooltip").gameObject;
    buttonEnergyTooltip = GameObject.Find("Button_Energy_Avg").transform.Find("Text_Tooltip").gameObject;
    buttonAttentionTooltip = GameObject.Find("Button_Attention_Avg").transform.Find("Text_Tooltip").gameObject;
    buttonDisruptiveTooltip = GameObject.Find("Button_Disruptive_Avg").transform.Find("Text_Tooltip").gameObject;
    buttonInvolvementTooltip = GameObject.Find("Button_Involvement_Avg").transform.Find("Text_Tooltip").gameObject;
    buttonTemperTooltip = GameObject.Find("Button_Temper_Avg").transform.Find("Text_Tooltip").gameObject;
    buttonRespectTooltip = GameObject.Find("Button_Respect_Avg").transform.Find("Text_Tooltip").gameObject;
    buttonUnderstandTooltip = GameObject.Find("Button_Understand_Avg").transform.Find("Text_Tooltip").gameObject;
    // The classroom id starts as a fixed literal until a caller replaces it through
    // SetClassroomID.
    SetClassroomID("7 - B");
    // Tooltip texts come from Localizer.Instance, which must already be available when this Awake
    // runs.
    SetNoiseTooltip(Localizer.Instance.GetString(StringId.ParameterClassroomNoiseName));
    SetEnergyTooltip(Localizer.Instance.GetString(StringId.ParameterClassroomEnergyName));
    SetAttentionTooltip(Localizer.Instance.GetString(StringId.ParameterClassroomAttentionName));
    SetDisruptiveTooltip(Localizer.Instance.GetString(StringId.ParameterClassroomDisruptiveName));
    SetInvolvementTooltip(Localizer.Instance.GetString(StringId.ParameterClassroomInvolvementName));
    SetTemperTooltip(Localizer.Instance.GetString(StringId.ParameterClassroomTemperName));
    SetRespectTooltip(Localizer.Instance.GetString(StringId.ParameterClassroomRespectName));
    SetUnderstandTooltip(Localizer.Instance.GetString(StringId.ParameterClassroomUnderstandingName));
  }

  private void Update()
  {
  }

  /// <summary>
  /// Each setter fetches the Text component on every call, so the target object must carry one.
  /// </summary>
  public void SetClassroomID(string newText)
  {
    classroomID.GetComponent<Text>().text = newText;
  }

  public void SetNoiseTooltip(string newText)
  {
    buttonNoiseTooltip.GetComponent<Text>().text = newText;
  }

  public void SetEnergyTooltip(string newText)
  {
    buttonEnergyTooltip.GetComponent<Text>().text = newText;
  }

  public void SetAttentionTooltip(string newText)
  {
    buttonAttentionTooltip.GetComponent<Text>().text = newText;
  }

  public void SetDisruptiveTooltip(string newText)
  {
    buttonDisruptiveTooltip.GetComponent<Text>().text = newText;
  }

  public void SetInvolvementTooltip(string newText)
  {
    buttonInvolvementTooltip.GetComponent<Text>().text = newText;
  }

  public void SetTemperTooltip(string newText)
  {
    buttonTemperTooltip.GetComponent<Text>().text = newText;
  }

  public void SetRespectTooltip(string newText)
  {
    buttonRespectTooltip.GetComponent<Text>().text = newText;
  }

  public void SetUnderstandTooltip(string newText)
  {
    buttonUnderstandTooltip.GetComponent<Text>().text = newText;
  }

  /// <summary>
  /// Bands are 0–33 red, 34–66 yellow and 67 and up green. For example, 50 gives yellow. Values
  /// below 0 also read red and values above 100 green.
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
  /// Mirror of the positive bands for parameters where high is bad: 67 and up red, 34–66 yellow, 33
  /// and below green. For example, 70 gives red.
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

  /// <summary>
  /// A rise reads green and a fall red. A value outside the three listed cases leaves the color
  /// untouched.
  /// </summary>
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

  /// <summary>
  /// Inverted mapping, so a fall reads green and a rise red.
  /// </summary>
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
