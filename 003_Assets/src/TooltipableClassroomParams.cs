/*
 * Tooltip with a localized parameter name followed by the current value of a classroom parameter
 * control.
 */
using System;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

public class TooltipableClassroomParams : Tooltipable
{
    [SerializeField]
    private string paramStringId;
    [SerializeField]
    private ClassroomParamUIController slider;

    private string paramStr;

    protected override void Start()
    {
        base.Start();
        paramStr = Localizer.Instance.GetString((StringId) Enum.Parse(typeof (StringId), paramStringId));
    }

    protected override string Tooltip
    {
        // Read on every hover; the cast truncates, so 7.9 shows as 7.
        get { return paramStr + ": " + (int) slider.Value; }
    }
}
