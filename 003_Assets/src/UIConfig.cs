using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Interface options: display language and whether student headers are shown.
/// </summary>
public class UIConfig
{
    public LanguageType Language { get; set; }
    public bool ShowStudentHeaders { get; set; }
}
