using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The one tooltip shared by every Tooltipable, shown on the popup canvas.
/// </summary>
public static class KarmaTooltip
{
    private static GameObject _tooltip;

    /// <summary>
    /// Shows the text at a screen position.
    /// </summary>
    public static void ShowAt(Vector2 screenPosition, string text)
    {
        if (_tooltip == null)
        {
            _tooltip = Object.Instantiate(KarmaResources.Load<GameObject>(ResourceType.Tooltip), KarmaUtils.PopupCanvas.transform, false);
        }
        _tooltip.GetComponentInChildren<Text>().text = text;
        _tooltip.transform.position = screenPosition;
        _tooltip.transform.SetAsLastSibling();
        _tooltip.SetActive(true);
    }

    public static void Hide()
    {
        if (_tooltip != null)
        {
            _tooltip.SetActive(false);
        }
    }
}
