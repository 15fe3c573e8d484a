/*
 * Game settings bag. The night time is kept as an "HH:mm" string, and setting that string also
 * parses it into NightTime.
 */
using System;
using System.Globalization;
using UnityEngine;
using ScenarioManagerLibrary;
using System.Xml.Serialization;

public class GameConfig
{
    public float TeacherMoveSpeed { get; set; }
    public float MouseSensitivity { get; set; }
    public float GaussianSigma { get; set; }
    public bool EnableSound { get; set; }
    public bool ClickToMoveEnabled { get; set; }
    public string ModelsPath { get; set; }

    public string ScenarioPath { get; set; }
    public string SelectedScenario { get; set; }
    public string AIConfPath { get; set; }

    [XmlIgnore]
    public DateTime NightTime { get; set; }

    public string NightDateTime {
        get => _nightDateTime;
        set {
            _nightDateTime = value;
            // A string that is not exactly "HH:mm" throws FormatException. With no date part, the
            // result is today's date at that time, so "22:30" gives today at 22:30.
            NightTime = DateTime.ParseExact(_nightDateTime, "HH:mm", CultureInfo.InvariantCulture);
        }
    }

    private string _nightDateTime;
}
