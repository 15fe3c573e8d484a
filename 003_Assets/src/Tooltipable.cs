using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The Tooltopable component activates the attached tooltip when the pointer hovers over its RectTransform
/// </summary>
public abstract class Tooltipable : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Both fields are set in Start, so pointer events arriving before Start would find them null.
    /// </summary>
    protected RectTransform rectTransform;
    protected Canvas canvas;

    /// <summary>
    /// Tracks whether this object opened the shared tooltip, so disabling it only hides a tooltip
    /// it showed.
    /// </summary>
    bool tooltipVisible;

    protected abstract string Tooltip { get; }

    protected virtual void Start()
    {
        rectTransform = (RectTransform)transform;
// Fetch the Canvas that this Text is a part of
        canvas = GetComponentInParent<Canvas>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        tooltipVisible = true;

        Camera worldCamera = canvas.worldCamera;
        // Overlay canvases must pass a null camera to WorldToScreenPoint to get correct screen
        // coordinates.
        if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            worldCamera = null;
        }

// Convert the local point to world point
        Vector2 worldPoint = RectTransformUtility.WorldToScreenPoint(worldCamera, rectTransform.TransformPoint(rectTransform.rect.center));
        // Show the Tooltip at that World Point
        KarmaTooltip.ShowAt(worldPoint, Tooltip);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        tooltipVisible = false;
        KarmaTooltip.Hide();
    }

    /// <summary>
    /// Hiding on disable keeps the tooltip from staying up when the object vanishes under the
    /// pointer, since no exit event follows.
    /// </summary>
    void OnDisable()
    {
        if (tooltipVisible)
        {
            tooltipVisible = false;
            KarmaTooltip.Hide();
        }
    }
}
