using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using Plugins.Scripts.UI.Mobile;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.VisualsNamespace;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene objects the tests build where the Unity editor would hold them (scene objects, prefabs, inspector fields).
/// </summary>
internal static class Scene
{
    /// <summary>A UI object (with a RectTransform) and its component <typeparamref name="T"/>.</summary>
    internal static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>A new UI object (with a RectTransform) holding the given components.</summary>
    internal static GameObject Child(string name, GameObject parent = null, params Type[] components)
    {
        var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>The object at the '/'-separated path under the parent, made where missing (with a RectTransform if <paramref name="ui"/>).</summary>
    internal static GameObject Child(GameObject parent, string path, bool ui = false)
    {
        foreach (var name in path.Split('/'))
        {
            var next = parent.transform.Find(name);
            if (next == null) { var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name); go.transform.SetParent(parent.transform); next = go.transform; }
            parent = next.gameObject;
        }
        return parent;
    }

    /// <summary>An inspector field (of the type or a base type) set as the editor would; a property where there is no such field.</summary>
    internal static void Set(object target, string name, object value)
    {
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var field = type.GetField(name, any);
            if (field != null) { field.SetValue(target, value); return; }
        }
        target.GetType().GetProperty(name, any).SetValue(target, value);
    }

    /// <summary>An instance field the type itself declares (an inspector field, or state a script keeps private).</summary>
    internal static T Get<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    /// <summary>The menu scene's navigator over one page per menu type, in the enum's order, starting at <paramref name="start"/>.</summary>
    internal static MenuNavigator NewNavigator(MenuType start, out RectTransform[] pages, out GameObject loadingScreen)
    {
        var go = new GameObject("MenuNavigator", typeof(RectTransform));
        go.SetActive(false);
        var nav = go.AddComponent<MenuNavigator>();
        var entryType = typeof(MenuNavigator).GetNestedType("MenuEntry", BindingFlags.NonPublic);
        var types = Enum.GetValues(typeof(MenuType)).Cast<MenuType>().Where(t => t != MenuType.None).ToArray();
        var entries = Array.CreateInstance(entryType, types.Length);
        pages = new RectTransform[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            var entry = Activator.CreateInstance(entryType);
            pages[i] = (RectTransform)Child(types[i].ToString()).transform;
            Set(entry, "RectTransform", pages[i]);
            Set(entry, "Type", types[i]);
            Set(entry, "Next", i + 1 < types.Length ? types[i + 1] : MenuType.None);
            Set(entry, "Prev", i > 0 ? types[i - 1] : MenuType.None);
            entries.SetValue(entry, i);
        }
        loadingScreen = Child("Loading");
        loadingScreen.SetActive(false);
        Set(nav, "_menus", entries);
        Set(nav, "_startingMenu", start);
        Set(nav, "_nextButton", Add<Button>("Next"));
        Set(nav, "_prevButton", Add<Button>("Prev"));
        Set(nav, "_loadingScreen", loadingScreen);
        Set(nav, "_loaderPanel", Child("Loader"));
        go.SetActive(true);
        return nav;
    }

    /// <summary>The teacher prefab's objects (id -1).</summary>
    internal static TeacherAvatar Teacher()
    {
        var teacherView = new GameObject("Teacher2");
        Child(teacherView, "ItemSlots");
        Child(teacherView, "Camera").AddComponent<Camera>().gameObject.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
        teacherView.AddComponent<Animator>();
        teacherView.AddComponent<AudioSource>();
        teacherView.AddComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
        teacherView.AddComponent<AvatarController>();
        var teacher = teacherView.AddComponent<TeacherAvatar>();
        teacher.AvatarId = -1;
        return teacher;
    }

    /// <summary>
    /// GameScene before World.Init's managers: the chosen scenario (see ChooseScenario), the classroom prefab's objects with their ClassroomObjectsManager,
    /// the teacher prefab and the world's clock. Returns the classroom and the world object.
    /// </summary>
    internal static (GameObject Classroom, GameObject World) StartLecture(LectureFlow flow = null)
    {
        var state = ChooseScenario(flow);

        // CreateScene: the classroom prefab's objects and the teacher prefab.
        var classroomView = new GameObject("Classroom");
        Child(classroomView, "SpecBounds").AddComponent<BoxCollider>();
        foreach (var name in new[] { "TeacherStart", "PresentationSlot", "CorridorSlot", "ClassroomBack", "Waypoints_Lecture", "ogr_masalari", "ogr_sandalyeleri" })
            Child(classroomView, name);
        var board = new GameObject("Akilli_Tahta");
        Child(board, "ekran2/SpecSmartBoardScreen").AddComponent<MeshRenderer>();
        Child(board, "ekran1/SpecBlackBoardScreen").AddComponent<MeshRenderer>();
        var classroom = new Classroom { Visual = new ClassroomVisual { ClassRoomStates = new List<ClassRoomState> { new ClassRoomState { SeatLocations = new List<SeatLocation>(), DeskLocations = new List<DeskLocation>() } } } };
        KarmaManagers.ClassroomObjectsManager = new ClassroomObjectsManager(classroom, classroomView, state.NpcAvatars);

        var teacher = state.TeacherAvatar = Teacher();
        teacher.Teacher = state.Teacher;

        var world = new GameObject("World");
        world.AddComponent<KarmaTime>();
        state.AmbientAvatar = world.AddComponent<AmbientAvatar>();
        return (classroomView, world);
    }

    /// <summary>
    /// The game booted and the shipped scenario 1 (with the given flow, if any) made the Unity game state, with the scene's
    /// (or the menu's kept) audio manager, which the avatars and the clock join; returns the state.
    /// </summary>
    internal static UnityGameState ChooseScenario(LectureFlow flow = null)
    {
        Game.NewEngine();
        Game.Boot();
        UnityEngine.Random.InitState(7);
        var path = Path.Combine(Game.StreamingAssets, "Scenarios", Localizer.Instance.CurrentLanguage.ToString(), "1", "gameState.xml");
        var gameState = InterLevelData.ScenarioManager.LoadGameStateByStr(File.ReadAllText(path));
        if (flow != null) gameState.Scenario.Flow = flow;
        var state = InterLevelData.UnityGameState = KarmaUtils.GetUnityGameState(gameState, -1, false);
        new GameObject("AudioManager").AddComponent<AudioManager>();
        return state;
    }

    /// <summary>World.Init's first managers, in its order; the UI is the project's NullInterfaceManager without its prefab-loading constructor.</summary>
    internal static void InitManagers(GameObject world)
    {
        KarmaManagers.ActionFactory = new ActionFactory();
        var ui = (NullInterfaceManager)RuntimeHelpers.GetUninitializedObject(typeof(NullInterfaceManager));
        Set(ui, "Windows", new Dictionary<PanelTypes, List<UIElement>>());
        KarmaManagers.InterfaceManager = ui;
        KarmaManagers.ChatRelay = world.AddComponent<ChatRelay>();
        KarmaManagers.EventManager = new EventManager();
    }
}
