using Assets.Scripts;
using UnityEngine;

/// <summary>
/// The game's cursor: the mode set last, shown with its texture, unless the loading cursor is on
/// or the cursor is force-hidden (e.g. while the screen is captured).
/// </summary>
public static class KarmaCursor
{
    private static KarmaCursorMode _mode = KarmaCursorMode.Default;
    private static bool _forceHideCursor;
    private static bool _loadingMode;
    private static bool _applied;
    private static PrefabType _appliedTexture;

    public static bool ForceHideCursor
    {
        set
        {
            _forceHideCursor = value;
            Apply();
        }
    }

    public static bool LoadingMode
    {
        set
        {
            _loadingMode = value;
            Apply();
        }
    }

    public static KarmaCursorMode GetMode()
    {
        return _mode;
    }

    public static void Set(KarmaCursorMode mode)
    {
        _mode = mode;
        Apply();
    }

    private static void Apply()
    {
        Cursor.visible = !_forceHideCursor && (_loadingMode || _mode != KarmaCursorMode.Hidden);

        PrefabType texture = _loadingMode ? PrefabType.CursorLoading : TextureOf(_mode);
        // The texture is loaded only when it changes, since the mode is set every frame.
        if (_applied && texture == _appliedTexture)
            return;
        _applied = true;
        _appliedTexture = texture;
        Cursor.SetCursor(texture == PrefabType.None ? null : KarmaResources.Load<Texture2D>(texture), Vector2.zero, CursorMode.Auto);
    }

    private static PrefabType TextureOf(KarmaCursorMode mode)
    {
        switch (mode)
        {
            case KarmaCursorMode.Normal: return PrefabType.CursorNormal;
            case KarmaCursorMode.Crosshair: return PrefabType.CursorCircle;
            case KarmaCursorMode.CrosshairHighlight: return PrefabType.CursorCircleHighlight;
            case KarmaCursorMode.Disabled: return PrefabType.CursorDisabled;
            default: return PrefabType.None;
        }
    }
}
