using KarmaLib.Debugging;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Changes the cursor mode while the pointer hovers this object. <see cref="KarmaCursor"/>
/// </summary>
public class CursorStateChanger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    // Set the cursor control type.
    public ChangeControlTypes ControlType;

    // Set the target control type.
    public KarmaCursorMode TargetType;

    // On Hover boolean.
    private bool _onHover;
    // UI Buttom.
    private Button _button;

    // The boolean if the mouse can query a cursor check.
    private bool _canCheckCursor;
    // Previous cursor mode.
    private KarmaCursorMode _prevCursorMode;

    private const string NoButtonError = "CursorStateChanger-ButtonComponentRequired!";

    // Unity Callback - Called on start.
    private void Start()
    {
        // Check whether the cursor can be controlled.
        ControlCursorCheck();
    }

    /// <summary>
    /// Checks whether the cursor can be controlled for the selected control type.
    /// </summary>
    private void ControlCursorCheck()
    {
        _canCheckCursor = true;
        _button = transform.GetComponent<Button>();
        switch (ControlType)
        {
            case ChangeControlTypes.None:
                _canCheckCursor = false;
                break;
            case ChangeControlTypes.Interactable:
            case ChangeControlTypes.TargetType:
                if (_button == null)
                {
                    Debug.LogWarning(NoButtonError);
                    _canCheckCursor = false;
                }
                break;
        }
    }

    /// <summary>
    /// Pointer entered this object.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!_canCheckCursor)
        {
            return;
        }

        // The cursor mode is saved on entry so exit can restore it.
        _prevCursorMode = KarmaCursor.GetMode();
        _onHover = true;
        // Each enter starts a new polling coroutine; it stops once _onHover is false.
        StartCoroutine(CursorStateControl());
    }

    /// <summary>
    /// Pointer exited this object.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (!_canCheckCursor)
        {
            return;
        }

        _onHover = false;
        KarmaCursor.Set(_prevCursorMode);
    }

    /// <summary>
    /// Changes the actual state Karma Cursor.
    /// /// <see cref="KarmaCursor"/>
    /// </summary>
    private void ChangeState(KarmaCursorMode targetMode)
    {
        if (KarmaCursor.GetMode() == targetMode)
        {
            return;
        }
        KarmaCursor.Set(targetMode);
    }

    /// <summary>
    /// Checks the control mode
    /// </summary>
    private System.Collections.IEnumerator CursorStateControl()
    {
        while (_onHover)
        {
            switch (ControlType)
            {
                case ChangeControlTypes.Interactable:
                    // Interactable mode shows the disabled cursor while the button cannot be
                    // clicked and restores the saved cursor otherwise.
                    ChangeState(_button.interactable ? _prevCursorMode : KarmaCursorMode.Disabled);
                    break;
                case ChangeControlTypes.TargetType:
                    if (KarmaCursor.GetMode() != TargetType)
                    {
                        ChangeState(TargetType);
                    } break;
            }

            yield return null;
        }
    }
}
