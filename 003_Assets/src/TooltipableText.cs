using System;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

/// <summary>
/// The Tooltopable component activates the attached tooltip when the pointer hovers over its RectTransform
/// </summary>
public class TooltipableText : Tooltipable
{
    private string m_tooltip;

    public GameObject ToolTipHolder;
    public string ToolTipStringId;
    public string ToolTipString;

    protected override string Tooltip
    {
        get { return m_tooltip; }
    }

    protected override void Start()
    {
        base.Start();
        rectTransform = (RectTransform)transform;
// Fetch the Canvas that this Text is a part of
        canvas = GetComponentInParent<Canvas>();
        // If ToolTipStringId does not parse as a StringId, the literal ToolTipString is used
        // instead.
        try
        {
            m_tooltip = Localizer.Instance.GetString((StringId)Enum.Parse(typeof(StringId), ToolTipStringId));
        }
        catch
        {
            m_tooltip = ToolTipString;
        }
        if (ToolTipHolder != null)
        {
            ToolTipHolder.SetActive(false);
        }
    }
}
