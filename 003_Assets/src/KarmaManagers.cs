/*
 * Acts as a global registry of manager references: other code assigns each settable property and
 * later reads it from anywhere. A read before assignment therefore yields null. AudioManager
 * differs, because it has no setter and reads through to AudioManager.Instance on each access.
 */
using Assets.Scripts.Managers;
using UnityEngine;

public static class KarmaManagers
{
    /// <summary>
    /// Typed only as MonoBehaviour, so callers get MonoBehaviour members such as StartCoroutine
    /// without knowing the concrete type.
    /// </summary>
    public static MonoBehaviour World { get; set; }
    public static AiManager AiManager { get; set; }
    public static ActionFactory ActionFactory { get; set; }

    /// <remarks>Has a singleton backer</remarks>
    public static AudioManager AudioManager
    {
        get
        {
            return AudioManager.Instance;
        }
    }

    public static BoardManager BoardManager { get; set; }
    public static ClassroomObjectsManager ClassroomObjectsManager { get; set; }
    public static IEventManager EventManager { get; set; }
    public static FlowManager FlowManager { get; set; }
    public static SnapshotManager SnapshotManager { get; set; }
    public static StudentManager StudentManager { get; set; }
    public static IInterfaceManager InterfaceManager { get; set; }
    public static TimelineView TimelineView { get; set; }
    public static IVideoLogManager VideoLogManager { get; set; }
    public static TabletManager TabletManager { get; set; }
    public static IInputManager InputManager { get; set; }
    public static KeyboardManager KeyboardManager { get; set; }
    public static MouseManager MouseManager { get; set; }
    public static TrackballManager TrackballManager { get; set; }
    public static IChatRelay ChatRelay { get; set; }

    /// <summary>
    /// Sets seventeen references back to null. TimelineView is not among them and keeps its value.
    /// AudioManager has no setter, so it still reads from its own singleton.
    /// </summary>
    public static void Reset()
    {
        World = null;
        AiManager = null;
        ActionFactory = null;
        BoardManager = null;
        ClassroomObjectsManager = null;
        EventManager = null;
        FlowManager = null;
        SnapshotManager = null;
        StudentManager = null;
        InterfaceManager = null;
        VideoLogManager = null;
        TabletManager = null;
        InputManager = null;
        KeyboardManager = null;
        MouseManager = null;
        TrackballManager = null;
        ChatRelay = null;
    }
}
