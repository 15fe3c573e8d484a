/*
 * Each frame shows the time last given to SetTime, scaled tenfold and printed as whole minutes
 * with a localized suffix. For example, 30 seconds becomes 300 and shows 5.
 */
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class PanelTopTimeController : UIElement
{
  private float _gameTime;
  private Text _timeText;

  private void Start()
  {
    _timeText = transform.Find("Text_Time").GetComponent<Text>();
  }

  public void SetTime(float secs)
  {
    _gameTime = secs;
  }

  private void Update()
  {
    float num = _gameTime / 240f * 2400f;
    _timeText.text = (int)num / 60 + " " + Localizer.Instance.GetString(StringId.ClockTime);
  }
}
