/*
 * Builds in code the scene objects, inspector fields and prefabs the tests need. Add, Child and Ui
 * make UI objects. Set and Get reach non-public fields by reflection. Prefab builds an object
 * inactive, fills it, and registers it with StandIn.Player.AddResource under a Resources path.
 * Larger helpers compose these. NewNavigator wires a MenuNavigator with one page per MenuType.
 * ChooseScenario boots a fresh engine and makes the Unity state of scenario 1. StartLecture and
 * OpenGameScene build on that state. Most helpers write shared static state (InterLevelData,
 * KarmaManagers, registered resources), so order matters: MisbehaviourIcon and GameScenePrefabs
 * need a KarmaResources object already in the scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.Managers.BoardApps;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Mid.Tablet;
using Plugins.Scripts.UI.Mobile;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.VisualsNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The scene objects the tests build where the Unity editor would hold them (scene objects, prefabs, inspector fields).
/// </summary>
internal static class Scene
{
    /// <summary>A UI object (with a RectTransform) and its component <typeparamref name="T"/>.</summary>
    internal static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        // The RectTransform is created together with the object.
        var go = new GameObject(name, typeof(RectTransform));
        // Passing false to SetParent keeps the new object's local position, rotation and scale as
        // they are. Without it, they would be adjusted to keep its world placement.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // T is looked up before being added. Asking for RectTransform, or for a component another
        // requires, returns the existing one instead of adding a second.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>A new UI object (with a RectTransform) holding the given components.</summary>
    internal static GameObject Child(string name, GameObject parent = null, params Type[] components)
    {
        // RectTransform always comes first, followed by the given component types in order.
        var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>The object at the '/'-separated path under the parent, made where missing (with a RectTransform if <paramref name="ui"/>).</summary>
    internal static GameObject Child(GameObject parent, string path, bool ui = false)
    {
        // Walks the path one name at a time. Each level is looked up with Transform.Find and
        // created only when absent. Repeated calls that share a prefix reuse one branch. For
        // example, "CloseButton" followed by "CloseButton/Text" leaves Text under that same
        // CloseButton.
        foreach (var name in path.Split('/'))
        {
            var next = parent.transform.Find(name);
            // The ui flag affects only objects created here. An existing object along the path
            // keeps whatever transform it already had.
            if (next == null) { var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name); go.transform.SetParent(parent.transform); next = go.transform; }
            parent = next.gameObject;
        }
        return parent;
    }

    /// <summary>An inspector field (of the type or a base type) set as the editor would; a property where there is no such field.</summary>
    internal static void Set(object target, string name, object value)
    {
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // GetField with NonPublic does not return private fields declared on a base class, so the
        // loop climbs BaseType until it finds one.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var field = type.GetField(name, any);
            if (field != null) { field.SetValue(target, value); return; }
        }
        // The fallback looks for a property on the runtime type. If there is neither a field nor a
        // property, GetProperty returns null and the SetValue call throws.
        target.GetType().GetProperty(name, any).SetValue(target, value);
    }

    /// <summary>An instance field the type itself declares (an inspector field, or state a script keeps private).</summary>
    /// <summary>What the engine log (the console) says while <paramref name="run"/> runs.</summary>
    internal static string Captured(Action run)
    {
        // The previous writer is restored in finally, so a throwing run does not leave the console
        // redirected. The synchronized wrapper keeps writes from worker threads whole.
        var old = System.Console.Out;
        var log = new StringWriter();
        System.Console.SetOut(TextWriter.Synchronized(log));
        try { run(); }
        finally { System.Console.SetOut(old); }
        return log.ToString();
    }

    internal static T Get<T>(object target, string name)
    {
        // Looks only at fields the runtime type itself declares, with no walk up the base types as
        // Set has. A missing name makes GetField return null, and the GetValue call throws.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    /// <summary>The menu scene's navigator over one page per menu type, in the enum's order, starting at <paramref name="start"/>.</summary>
    internal static MenuNavigator NewNavigator(MenuType start, out RectTransform[] pages, out GameObject loadingScreen)
    {
        // The object stays inactive until every private field below is set. Activation is the last
        // step, so the navigator starts with its full menu list.
        var go = new GameObject("MenuNavigator", typeof(RectTransform));
        go.SetActive(false);
        var nav = go.AddComponent<MenuNavigator>();
        // MenuEntry is a non-public nested type. Entries are made through Activator, and
        // Array.CreateInstance gives the _menus field an array of its exact element type.
        var entryType = typeof(MenuNavigator).GetNestedType("MenuEntry", BindingFlags.NonPublic);
        // None gets no page, so page index i holds the i-th remaining enum value in declaration
        // order.
        var types = Enum.GetValues(typeof(MenuType)).Cast<MenuType>().Where(t => t != MenuType.None).ToArray();
        var entries = Array.CreateInstance(entryType, types.Length);
        pages = new RectTransform[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            var entry = Activator.CreateInstance(entryType);
            pages[i] = (RectTransform)Child(types[i].ToString()).transform;
            Set(entry, "RectTransform", pages[i]);
            Set(entry, "Type", types[i]);
            // Entries form a chain in enum order. With pages A, B and C, A gets Prev None and Next
            // B, B links A and C, and C gets Next None.
            Set(entry, "Next", i + 1 < types.Length ? types[i + 1] : MenuType.None);
            Set(entry, "Prev", i > 0 ? types[i - 1] : MenuType.None);
            entries.SetValue(entry, i);
        }
        loadingScreen = Child("Loading");
        // The navigator's loading screen starts hidden and is returned to the caller.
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
        // The camera child carries both the Camera and the vignette image effect component.
        Child(teacherView, "Camera").AddComponent<Camera>().gameObject.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
        teacherView.AddComponent<Animator>();
        teacherView.AddComponent<AudioSource>();
        teacherView.AddComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
        teacherView.AddComponent<AvatarController>();
        var teacher = teacherView.AddComponent<TeacherAvatar>();
        // AvatarId -1 is the teacher's id, as the summary says.
        teacher.AvatarId = -1;
        return teacher;
    }

    /// <summary>
    /// GameScene before World.Init's managers: the chosen scenario (see ChooseScenario), the classroom prefab's objects with their ClassroomObjectsManager,
    /// the teacher prefab and the world's clock. Returns the classroom and the world object.
    /// </summary>
    internal static (GameObject Classroom, GameObject World) StartLecture(LectureFlow flow = null)
    {
        // The scenario is chosen first, because the classroom objects manager takes this state's
        // NpcAvatars.
        var state = ChooseScenario(flow);

        // CreateScene: the classroom prefab's objects and the teacher prefab.
        var classroomView = new GameObject("Classroom");
        Child(classroomView, "SpecBounds").AddComponent<BoxCollider>();
        // The same named children as the Classroom1 prefab in GameScenePrefabs.
        foreach (var name in new[] { "TeacherStart", "PresentationSlot", "CorridorSlot", "ClassroomBack", "Waypoints_Lecture", "ogr_masalari", "ogr_sandalyeleri" })
            Child(classroomView, name);
        // Here the board is a separate root object. In the Classroom1 prefab, Akilli_Tahta is a
        // child of the classroom.
        var board = new GameObject("Akilli_Tahta");
        Child(board, "ekran2/SpecSmartBoardScreen").AddComponent<MeshRenderer>();
        Child(board, "ekran1/SpecBlackBoardScreen").AddComponent<MeshRenderer>();
        // A classroom model with a single state that holds no seat or desk locations.
        var classroom = new Classroom { Visual = new ClassroomVisual { ClassRoomStates = new List<ClassRoomState> { new ClassRoomState { SeatLocations = new List<SeatLocation>(), DeskLocations = new List<DeskLocation>() } } } };
        KarmaManagers.ClassroomObjectsManager = new ClassroomObjectsManager(classroom, classroomView, state.NpcAvatars);

        var teacher = state.TeacherAvatar = Teacher();
        // The teacher avatar is stored on the state and given the state's Teacher.
        teacher.Teacher = state.Teacher;

        var world = new GameObject("World");
        world.AddComponent<KarmaTime>();
        // The ambient avatar lives on the world object next to the clock and is stored on the
        // state.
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
        // A fixed seed, so anything drawn from UnityEngine.Random while the state is built repeats
        // from run to run.
        UnityEngine.Random.InitState(7);
        // The scenario file is read from Game.StreamingAssets in the current language's folder.
        var path = Path.Combine(Game.StreamingAssets, "Scenarios", Localizer.Instance.CurrentLanguage.ToString(), "1", "gameState.xml");
        var gameState = InterLevelData.ScenarioManager.LoadGameStateByStr(File.ReadAllText(path));
        // The flow is replaced before the Unity state is built from gameState, so that state is
        // built with the given flow.
        if (flow != null) gameState.Scenario.Flow = flow;
        InterLevelData.EditorGameState = gameState;
        // The Unity state is stored in InterLevelData as well as returned.
        var state = InterLevelData.UnityGameState = KarmaUtils.GetUnityGameState(gameState, -1, false);
        new GameObject("AudioManager").AddComponent<AudioManager>();
        return state;
    }

    /// <summary>
    /// GameScene opened on the chosen scenario: the prefabs World.Init instantiates, the scene's gaze manager (which the
    /// students' and the teacher's gaze join), and the scene's world object with its clock, where WorldEnabler finds World
    /// and runs World.Init; returns the World.
    /// </summary>
    internal static World OpenGameScene()
    {
        // The prefabs are registered before the world object is made, because World.Init
        // instantiates them.
        GameScenePrefabs();
        new GameObject("GazeManager").AddComponent<GazeManager>();
        var world = new GameObject("World");
        // World and WorldEnabler are added while the object is inactive. Both are present before
        // activation starts either of them.
        world.SetActive(false);
        world.AddComponent<KarmaTime>();
        world.AddComponent<World>();
        world.AddComponent<WorldEnabler>();
        world.SetActive(true);
        return world.GetComponent<World>();
    }

    /// <summary>GameScene's start button pressed, as the player starts the lecture.</summary>
    internal static void PressStart()
    {
        // GameObject.Find follows the full hierarchy path and skips inactive objects. The UI
        // prefab and its mid view must already be instantiated and active for the button to be
        // found.
        GameObject.Find("UIPrefab/NewCanvas/MidView/Panel_Start/StartupButton").GetComponent<Assets.Scripts.UI.StartupScenarioView>().Play();
    }

    /// <summary>World.Init's first managers, in its order; the UI is the project's NullInterfaceManager without its prefab-loading constructor.</summary>
    internal static void InitManagers(GameObject world)
    {
        KarmaManagers.ActionFactory = new ActionFactory();
        // GetUninitializedObject runs no constructor and no field initializer, so every field
        // starts at its default. Windows is set by hand for that reason.
        var ui = (NullInterfaceManager)RuntimeHelpers.GetUninitializedObject(typeof(NullInterfaceManager));
        Set(ui, "Windows", new Dictionary<PanelTypes, List<UIElement>>());
        KarmaManagers.InterfaceManager = ui;
        KarmaManagers.ChatRelay = world.AddComponent<ChatRelay>();
        KarmaManagers.EventManager = new EventManager();
    }

    /// <summary>A UI prefab as the editor holds it: built inactive, filled, then registered under its Resources path.</summary>
    internal static GameObject Prefab(string path, Action<GameObject> fill)
    {
        // The object is named after the path's last segment. For example,
        // "Prefabs/UIPrefabs/MidViewPrefabs/Chat" gives "Chat".
        var go = new GameObject(path.Split('/').Last(), typeof(RectTransform));
        // The object stays inactive while fill adds components and sets their fields.
        go.SetActive(false);
        fill(go);
        StandIn.Player.AddResource(path, go);
        return go;
    }

    /// <summary>The information panel prefab that popups and tutorial steps show.</summary>
    internal static void InformationPanelPrefab()
    {
        Prefab("Prefabs/UIPrefabs/InformationPanelMobile", go =>
        {
            var panel = go.AddComponent<InformationPanel>();
            // The panel's references are non-public fields, so they are set by name through
            // reflection.
            Set(panel, "title", Ui<Text>(go, "Title"));
            Set(panel, "content", Ui<Text>(go, "Content"));
            Set(panel, "closeButton", Ui<Button>(go, "CloseButton"));
            Set(panel, "closeButtonLabel", Ui<Text>(go, "CloseButton/Text"));
        });
    }

    /// <summary>The prefabs a UI tutorial's first step loads: its skip button and information panel.</summary>
    internal static void TutorialPrefabs()
    {
        InformationPanelPrefab();
        // The skip button's targetGraphic is the Image on the same object.
        Prefab("Prefabs/UIPrefabs/Buttons/SkipTutorialButtonMobile", go => go.AddComponent<Button>().targetGraphic = go.AddComponent<Image>());
    }

    /// <summary>The prefabs BoardManager loads: both board panels, the window frame and the apps it opens.</summary>
    internal static void BoardPrefabs()
    {
        Prefab("Prefabs/UIPrefabs/SmartBoardPrefab", go =>
        {
            var view = go.AddComponent<SmartBoardView>();
            // The smart board view's holder and cursor are set by reflection. The black board's
            // holder below is only created by name.
            Set(view, "_appHolder", Child(go, "SmartBoardAppHolder", true));
            Set(view, "_cursor", Child(go, "Cursor", true));
        });
        Prefab("Prefabs/UIPrefabs/BlackBoardPrefab", go =>
        {
            go.AddComponent<BlackBoardView>();
            Child(go, "BlackBoardAppHolder", true);
        });
        Prefab("Prefabs/UIPrefabs/BoardAppWrapper", go =>
        {
            go.AddComponent<BoardAppWrapperView>();
            Child(go, "BoardApplicationWindow/WindowAppArea", true);
            // These paths share the BoardApplicationWindow prefix, which Child reuses, so one
            // window object holds the area and the top bar.
            Child(go, "BoardApplicationWindow/WindowAppTopBar/TopBarRightSide/WindowAppCloseButton", true).AddComponent<Button>();
            Child(go, "BoardApplicationWindow/WindowAppTopBar/TopBarLeftSide/WindowAppHeader", true).AddComponent<Text>();
        });
        // The desktop's and the black board app's own view scripts are not in the sources: their base view stands.
        Prefab("Prefabs/UIPrefabs/AppPrefabs/SmartBoardOperatingSystemAppPrefab", go => go.AddComponent<BoardAppView>());
        Prefab("Prefabs/UIPrefabs/AppPrefabs/BlackBoardAppPrefab", go => go.AddComponent<BoardAppView>());
        Prefab("Prefabs/UIPrefabs/AppPrefabs/InternetBrowserAppPrefab", go =>
        {
            var view = go.AddComponent<InternetBrowserAppView>();
            Child(go, "Window", true).AddComponent<Image>();
            // One 8x8 texture backs both connection sprites.
            var art = new Texture2D(8, 8);
            Set(view, "_connectedImage", Sprite.Create(art, new Rect(0, 0, 8, 8), Vector2.zero));
            Set(view, "_notConnectedImage", Sprite.Create(art, new Rect(0, 0, 8, 8), Vector2.zero));
        });
    }

    /// <summary>A UI object at the path under the parent with its component <typeparamref name="T"/>.</summary>
    internal static T Ui<T>(GameObject parent, string path) where T : Component
    {
        // The path is made with ui set, and T is then fetched or added on its last object.
        var go = Child(parent, path, true);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>A mid-view panel prefab (InterfaceManager names its copy "Panel_" + the prefab's name).</summary>
    internal static void Panel<T>(string name, Action<GameObject, T> fill = null) where T : UIElement
    {
        // The view of type T is added before fill runs, and fill receives both the object and that
        // view.
        Prefab("Prefabs/UIPrefabs/MidViewPrefabs/" + name, go => { var view = go.AddComponent<T>(); fill?.Invoke(go, view); });
    }

    /// <summary>
    /// The misbehaviour icon that KarmaResources' inspector list holds, put in its table; returns the table.
    /// </summary>
    internal static Dictionary<ResourceType, UnityEngine.Object> MisbehaviourIcon()
    {
        var icon = new GameObject("StudentMisbehaviourIcon");
        // The icon object stays inactive; only its component goes into the table.
        icon.SetActive(false);
        icon.AddComponent<Animator>();
        var iconComponent = icon.AddComponent<StudentMisbehaviourIcon>();
        Set(iconComponent, "iconHolder", Child(icon, "Icon").AddComponent<SpriteRenderer>());
        // FindObjectOfType returns only an active object. If no KarmaResources is found, Get
        // throws on the null target.
        var karmaResources = UnityEngine.Object.FindObjectOfType<KarmaResources>();
        var resources = Get<Dictionary<ResourceType, UnityEngine.Object>>(karmaResources, "LoadedResources");
        // The table maps the resource type to the component itself, not to its GameObject.
        resources[ResourceType.StudentMisbehaviourIcon] = iconComponent;
        // The same table is returned, so GameScenePrefabs can add sprites to it directly.
        return resources;
    }

    /// <summary>
    /// The prefabs GameScene's World.Init instantiates, as the editor holds them: the classroom (its desks, chairs and
    /// props), the teacher, the students, and the UI with the panels InterfaceManager loads. Panels that the lecture
    /// never addresses by their own view type are bare UIElements.
    /// </summary>
    internal static void GameScenePrefabs()
    {
        // The misbehaviour icon is put in first. The sprites below go into the same table it
        // returns.
        var resources = MisbehaviourIcon();

        // The art and sounds the project doesn't ship: a sprite for every texture, a clip for every sound.
        var art = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
        // The three button sprites share one sprite.
        foreach (var sprite in new[] { ResourceType.PlayButton, ResourceType.PauseButton, ResourceType.ArrowEmpty })
            resources[sprite] = art;
        // Each prefab path under Textures/ is registered with the shared sprite, and each path
        // under Audio/ with an empty clip. Other paths are left to the Prefab calls below.
        foreach (var path in Get<Dictionary<PrefabType, string>>(UnityEngine.Object.FindObjectOfType<KarmaResources>(), "PrefabPaths").Values)
        {
            if (path.StartsWith("Textures/")) StandIn.Player.AddResource(path, art);
            if (path.StartsWith("Audio/")) StandIn.Player.AddResource(path, new AudioClip());
        }

        // The classroom, its furniture, the teacher and the students.
        Prefab("Prefabs/Classroom1/Classroom1", c =>
        {
            Child(c, "SpecBounds").AddComponent<BoxCollider>();
            foreach (var name in new[] { "TeacherStart", "PresentationSlot", "CorridorSlot", "ClassroomBack", "Waypoints_Lecture", "ogr_masalari", "ogr_sandalyeleri" })
                Child(c, name);
            Child(c, "Akilli_Tahta/ekran2/SpecSmartBoardScreen").AddComponent<MeshRenderer>();
            Child(c, "Akilli_Tahta/ekran1/SpecBlackBoardScreen").AddComponent<MeshRenderer>();
        });
        Prefab("Prefabs/StudentDesk/StudentDesk", d => { Child(d, "ChairSitPosSlot_1"); Child(d, "ChairStandPosSlot_1"); Child(d, "DeskSlot_01"); });
        // Ten empty desk prop prefabs, DeskProps_1 through DeskProps_10.
        for (int i = 1; i < 11; i++) Prefab("Prefabs/Props/DeskProps/DeskProps_" + i, d => { });
        Prefab("Prefabs/StudentChair/StudentChair", d => { Child(d, "ChairSitSlot"); Child(d, "ChairStandSlot"); });
        Prefab("Prefabs/StudentBook/StudentBook", b => { });
        Prefab("Prefabs/Teacher/Teacher2", t =>
        {
            Child(t, "ItemSlots");
            Child(t, "Body").AddComponent<SkinnedMeshRenderer>();
            var camera = Child(t, "Camera");
            // The MainCamera tag lets Camera.main find the teacher's camera.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>().gameObject.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
            t.AddComponent<Animator>();
            t.AddComponent<AudioSource>();
            var controller = t.AddComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
            t.AddComponent<AvatarController>();
            t.AddComponent<CharacterController>();
            t.AddComponent<TeacherAvatar>();
            // The gaze target the students look back at when dealt with.
            var gaze = t.AddComponent<TeacherGazeInteractions>();
            // The GazeTarget is added to the teacher's own object, so the GetComponent on the next
            // line reads back that same component. Its root is the camera.
            Set(gaze, "gazeTarget", t.AddComponent<GazeTarget>());
            Set(gaze.GetComponent<GazeTarget>(), "rootTransform", camera.transform);
            Set(gaze, "characterController", controller);
        });
        // Both student prefabs are built the same way.
        foreach (var name in new[] { "Girl1", "Boy1" })
            Prefab("Prefabs/Students/" + name, s =>
            {
                s.AddComponent<Animator>();
                s.AddComponent<StudentAnimController>();
                Child(s, "Body").AddComponent<SkinnedMeshRenderer>();
                // The avatar's icon holder is a child object made on the same line.
                s.AddComponent<StudentAvatar>().ExecutableIconHolder = Child(s, "ExecutableIconHolder");
                // The gaze: the head it turns and the student's own gaze target.
                var head = s.AddComponent<HeadMovement>();
                Set(head, "rootTransform", s.transform);
                Set(head, "headBoneTransform", Child(s, "Head").transform);
                var gaze = s.AddComponent<GazeBehaviour>();
                Set(gaze, "rootTransform", s.transform);
                Set(gaze, "selfGazeTarget", s.AddComponent<GazeTarget>());
                Set(gaze.GetComponent<GazeTarget>(), "rootTransform", s.transform);
                // The gaze behaviour turns the head through the HeadMovement added above. The
                // student's own GazeTarget is rooted at its own transform.
                Set(gaze, "headController", head);
            });

        // The UI root, its top, bottom, mid and dim views.
        Prefab("Prefabs/UIPrefabs/UIPrefab", ui => { Child(ui, "NewCanvas", true).AddComponent<Canvas>(); Child(ui, "EventSystem").AddComponent<EventSystem>(); });
        Prefab("Prefabs/UIPrefabs/TopViewMobile", top =>
        {
            var bar = Ui<NewPanelTopController>(top, "Panel_TopBar");
            bar.gameObject.AddComponent<EventTrigger>();
            Ui<UIElement>(bar.gameObject, "Panel_Options");
            foreach (var button in new[] { "Button_QuitConfirmation", "Panel_Options/Button_Settings", "Panel_Options/Button_HelpPanel", "Button_Options", "Button_Slower", "Button_Faster" })
                Ui<Button>(bar.gameObject, button);
            // Button_PlayPause carries an Image, a Button and a ButtonController on one object,
            // with a speed text beneath it.
            Ui<Image>(bar.gameObject, "Button_PlayPause").gameObject.AddComponent<Button>().gameObject.AddComponent<ButtonController>();
            Ui<Text>(bar.gameObject, "Button_PlayPause/Text_Speed");
            var left = Ui<TopLeftController>(top, "Panel_TopLeftBar").gameObject;
            // Each of the three bars gets an animated arrow, a red and a green background and a
            // value text under its SliderHolder entry.
            foreach (var (slider, text) in new[] { ("Concentration", "ConcTextBar/concentext"), ("Enjoyment", "EnjoyTextBar/enjoytext"), ("Knowledge", "KnowTextBar/knowtext") })
            {
                Ui<Image>(left, $"SliderHolder/{slider}/arrow").gameObject.AddComponent<Animator>();
                Child(left, $"SliderHolder/{slider}/Background_Red", true);
                Child(left, $"SliderHolder/{slider}/Background_Green", true);
                Ui<Text>(left, $"SliderHolder/{slider}/GameObject/{text}");
            }
            var info = Ui<TopScenarioPanelController>(top, "Panel_TopScenarioInfo");
            info.ScenarioNameLabel = Ui<Text>(info.gameObject, "Name");
            info.ShowInfoButton = Ui<Button>(info.gameObject, "Info");
            Ui<Text>(Ui<PanelTopTimeController>(top, "Panel_TimeBar").gameObject, "Text_Time");
        });
        // The bottom view holds the action bars: CompleteLecture hides their holder, not the mid view its score shows in.
        Prefab("Prefabs/UIPrefabs/BotView", bot =>
        {
            // The mobile bar goes into an array of PanelBotActionsController, so it must derive
            // from that type. Both bars get the same three buttons.
            foreach (var bar in new PanelBotActionsController[] { Ui<PanelBotActionsController>(bot, "Panel_ActionBar"), Ui<MobilePanelBotActionsController>(bot, "Panel_MobileActionBar") })
            {
                bar.ActivityButton = Ui<Button>(bar.gameObject, "Activity");
                bar.TabletButton = Ui<Button>(bar.gameObject, "Tablet");
                bar.SmartboardButton = Ui<Button>(bar.gameObject, "Smartboard");
            }
        });
        Prefab("Prefabs/UIPrefabs/MidView", mid =>
        {
            var feedback = Ui<DealingFeedbackView>(mid, "Panel_DealingFeedback");
            feedback.TitleObject = Ui<Text>(feedback.gameObject, "Title").gameObject;
            Set(feedback, "_backGround", Ui<Image>(feedback.gameObject, "Background"));
            // Five star images, Star1 through Star5.
            feedback.StarList = Enumerable.Range(1, 5).Select(i => Ui<Image>(feedback.gameObject, "Stars/Star" + i).gameObject).ToList();
            (feedback.StarEmpty, feedback.StarFilled) = (Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero), art);
            Ui<UIElement>(mid, "Panel_StackView");
            Child(mid, "Panel_StackView/Missions", true);
            Child(mid, "Panel_StackView/Speeches", true);
            Ui<UIElement>(mid, "Panel_MissionSpawn");
            // This StartupButton is the object PressStart finds by path.
            Ui<StartupScenarioView>(mid, "Panel_Start/StartupButton").gameObject.AddComponent<Animator>();
        });
        Prefab("Prefabs/UIPrefabs/DimView", dim => { });

        // The mid-view panels.
        Prefab("Prefabs/UIPrefabs/StudentMobile", go => go.AddComponent<UIElement>());
        Panel<UIElement>("Student");
        foreach (var name in new[] { "Lecture", "Black", "Tutorial", "StudentTooltip", "HelpPanel", "VideoStream", "StudentBar", "Settings" })
            Panel<UIElement>(name);
        Panel<SeatPlanView>("SeatPlan");
        // Only a Text child; the panel keeps the bare UIElement view.
        Panel<UIElement>("WaitSpecLoad", (go, v) => Ui<Text>(go, "Text"));
        Panel<PanelBotSubtextController>("Subtext", (go, v) => Ui<Text>(go, "Text"));
        Panel<PanelMobileBotSubTextController>("MobileSubtext", (go, v) => Ui<Text>(go, "Bubble/Text"));
        Prefab("Prefabs/UIPrefabs/MobileTimelineIcon", go =>
        {
            go.AddComponent<EventTrigger>();
            go.AddComponent<TimelineIconView>().IconBackground = Ui<Image>(go, "IconBackground");
            Ui<EventTrigger>(go, "bubble").gameObject.AddComponent<Image>();
            foreach (var image in new[] { "background", "bubble/Mask/icon", "Slider/Fill Area/Fill" }) Ui<Image>(go, image);
            // Lesson durations of up to 240 s (the slider's value is the duration / 6).
            Set(Ui<Slider>(go, "Slider"), "m_MaxValue", 40f);
        });
        foreach (var name in new[] { "Timeline", "MobileTimeline" })
        {
            // One setup fills both timeline views. The mobile panel passes its MobileTimelineView
            // through a wrapper, because an Action over TimelineView does not match
            // Action<GameObject, MobileTimelineView>.
            Action<GameObject, TimelineView> timeline = (go, v) =>
            {
                Set(v, "timeSlider", Ui<Slider>(go, "TimeSlider"));
                Set(v, "lectureIconsParent", Child(go, "Icons", true).transform);
                Set(v, "toolTip", (RectTransform)Child(go, "Tooltip", true).transform);
            };
            if (name == "Timeline") Panel<TimelineView>(name, timeline); else Panel<MobileTimelineView>(name, (go, v) => timeline(go, v));
        }
        Panel<ChatView>("Chat", (go, v) =>
        {
            Ui<InputField>(go, "Input");
            Ui<Button>(go, "SendButton");
            // The chat gets a single tab, of the Social type.
            var tab = Ui<ChatViewTab>(go, "TabContainer/Social");
            tab.Type = ChatViewTypes.Social;
            tab.TabTitle = Ui<Text>(tab.gameObject, "Title");
            tab.TabContent = Ui<Text>(tab.gameObject, "Content");
            tab.MidPanel = Child(tab.gameObject, "Mid", true).transform;
            tab.ButtonGlow = Child(tab.gameObject, "Glow", true);
        });
        Prefab("Prefabs/UIPrefabs/StudentBioEntry", go => { go.AddComponent<Button>(); go.AddComponent<LayoutElement>(); Ui<Text>(go, "Text"); });
        Panel<StudentBiosView>("StudentBios", (go, v) =>
        {
            Ui<Text>(go, "Text_StudentBios_Label");
            Ui<VerticalLayoutGroup>(go, "StudentList/StudentNamesMask/StudentNamesHolder");
            Ui<Scrollbar>(go, "StudentList/Scrollbar");
        });
        Prefab("Prefabs/UIPrefabs/ScenarioSetup/StudentTab/StudentNameButton", go =>
        {
            var button = go.AddComponent<StudentNameButton>();
            button.StudentButtonComponent = go.AddComponent<Button>();
            button.StudentName = Ui<Text>(go, "Name");
        });
        Panel<ScenarioInfoView>("ScenarioInfoPanel", (go, v) =>
        {
            v.ContentHolder = (RectTransform)Child(go, "Content", true).transform;
            v.VerticalScrollBar = Ui<Scrollbar>(go, "Scrollbar");
            v.ScenarioDescContentHolder = Child(go, "Content/Description", true);
            v.StudentInfoContent = Ui<ScenarioInfoStudentTabContent>(go, "Content/Students");
            var students = v.StudentInfoContent;
            students.ButtonsHolder = Child(students.gameObject, "Buttons", true);
            (students.Name, students.Stuff) = (Ui<Text>(students.gameObject, "Name"), Ui<Text>(students.gameObject, "Stuff"));
            (students.O_Slider, students.C_Slider, students.E_Slider, students.A_Slider, students.N_Slider) =
                (Ui<Slider>(students.gameObject, "O"), Ui<Slider>(students.gameObject, "C"), Ui<Slider>(students.gameObject, "E"), Ui<Slider>(students.gameObject, "A"), Ui<Slider>(students.gameObject, "N"));
            (students.MaleImage, students.FemaleImage) = (Child(students.gameObject, "Male", true), Child(students.gameObject, "Female", true));
            students.ContentScrollBar = Ui<Scrollbar>(students.gameObject, "Scrollbar");
            v.ScenarioDescriptionTab = Ui<ScenarioInfoViewTab>(go, "DescriptionTab");
            // The description content object is both the info view's description holder and the
            // description tab's content.
            v.ScenarioDescriptionTab.ContentGameObject = v.ScenarioDescContentHolder;
            v.ScenarioDescriptionTab.HighlightedBackground = Child(go, "DescriptionTab/Highlight", true);
        });
        Prefab("Prefabs/UIPrefabs/ActivityIconButton", go => { go.AddComponent<Button>(); Ui<Image>(go, "iconHolder/icon"); Ui<Text>(go, "textHolder/Text"); });
        Panel<ActivityView>("Activity", (go, v) => { Ui<Text>(go, "Wrapper/Text_Activity_Label"); v.ButtonList = Child(go, "Wrapper/ButtonList", true); });
        Panel<QuitConfirmationView>("QuitConfirmation", (go, v) =>
        {
            // The labels of both answer buttons are made first, and the calls that follow reuse
            // those button objects.
            foreach (var text in new[] { "Text_QuitConfirmation_Label", "Text_Confirmation", "Button_Yes/Text", "Button_No/Text" }) Ui<Text>(go, text);
            Ui<Button>(go, "Button_Yes");
            Ui<Button>(go, "Button_No");
            Ui<Button>(go, "Close_QuitConfirmation");
        });
        Panel<CablePanelView>("CablePanel", (go, v) =>
        {
            Ui<Text>(go, "Image_Mask/Panel/CableText");
            Ui<HorizontalLayoutGroup>(go, "Image_Mask/Panel/Buttons");
            foreach (var plug in new[] { "Plug1Button", "Plug2Button", "Plug3Button" }) Ui<Button>(go, "Image_Mask/Panel/Buttons/" + plug);
        });
        Panel<MissionView>("Mission", (go, v) => { Ui<Text>(go, "Text_Mission_Label"); Child(go, "Missions", true); });
        Panel<TeacherLogView>("TeacherLog", (go, v) =>
        {
            // Each tab is a Button with a Text child, under Wrapper.
            foreach (var tab in new[] { "Methods", "Technology", "Dealing Method" }) Ui<Text>(Ui<Button>(go, "Wrapper/" + tab).gameObject, "Text");
            Ui<Text>(go, "Wrapper/Text_TeacherLog_Label");
            Ui<Text>(go, "Wrapper/Image_Mask/EmptyIndicator_Text");
            Ui<GridLayoutGroup>(go, "Wrapper/Image_Mask/Items_TeacherLog");
        });
        Panel<TutorialBeginView>("TutorialBegin", (go, v) =>
        {
            v.Header = Ui<Text>(go, "Header");
            v.FreeRoamButton = Ui<Button>(go, "FreeRoam");
            Ui<Text>(go, "FreeRoam/Text");
            v.BeginTutorialButton = Ui<Button>(go, "Begin");
        });
        Panel<LectureChangeNotificationController>("LectureChangeNotification", (go, v) => Set(v, "lessonMethodName", Ui<Text>(go, "Text")));
        Panel<ParametersView>("Parameters", (go, v) =>
        {
            // Eleven text objects, each named "Text_" plus one of these stat names.
            foreach (var stat in new[] { "Parameters_Label", "Authoritarian_Avg", "Control_Avg", "Noise_Avg", "Energy_Avg", "Attention_Avg", "Disruptive_Avg", "Involvement_Avg", "Temper_Avg", "Respect_Avg", "Understand_Avg" })
                Ui<Text>(go, "Text_" + stat);
        });
        Panel<TabletView>("Tablet", (go, v) =>
        {
            Ui<Text>(go, "TopBar/TopRight/Clock");
            Ui<Button>(go, "TabletControlButtons/TabletBackButton");
            Ui<Button>(go, "TabletControlButtons/TabletHomeButton");
            Child(go, "TabletAppHolder", true);
        });
        Prefab("Prefabs/UIPrefabs/AppPrefabs/TabletOperatingSystemAppPrefab", go => go.AddComponent<AppView>());
        // Registered with Prefab rather than Panel, so the Outline is added before the
        // MissionPopupView.
        Prefab("Prefabs/UIPrefabs/MidViewPrefabs/MissionPopup", go =>
        {
            go.AddComponent<Outline>();
            var popup = go.AddComponent<MissionPopupView>();
            Set(popup, "_popupText", Ui<Text>(go, "Text"));
            Set(popup, "_popupTitle", Ui<Text>(go, "Title"));
            Set(popup, "_actionButton", Ui<Button>(go, "Action"));
            Set(popup, "_buttonLabel", Ui<Text>(go, "Action/Label"));
        });
        Panel<SpeechView>("Speech", (go, v) => { Set(v, "speechText", Ui<Text>(go, "Text")); Set(v, "_percentage", Ui<Image>(go, "Percentage")); });
        // Three stars, and three icons per stat, all drawn from the shared sprite.
        Panel<MobileScoreView>("MobileScore", (go, v) =>
        {
            (v.ScenariosButton, v.ReportDetailButton) = (Ui<Button>(go, "Scenarios"), Ui<Button>(go, "ReportDetail"));
            (v.RibbonGameObject, v.LevelInfoText, v.GeneralScoreValue) = (Child(go, "Ribbon", true), Ui<Text>(go, "Ribbon/LevelInfo"), Ui<Text>(go, "Score"));
            v.Stars = Enumerable.Range(1, 3).Select(i => Ui<Image>(go, "Stars/Star" + i)).ToList();
            (v.Concentration, v.Enjoyment, v.Knowledge) = (Ui<Image>(go, "Concentration"), Ui<Image>(go, "Enjoyment"), Ui<Image>(go, "Knowledge"));
            (v.ConcentrationValue, v.EnjoymentValue, v.KnowledgeValue) = (Ui<Text>(go, "Concentration/Value"), Ui<Text>(go, "Enjoyment/Value"), Ui<Text>(go, "Knowledge/Value"));
            (v.ConcentrationIcons, v.EnjoymentIcons, v.KnowledgeIcons) = (new List<Sprite> { art, art, art }, new List<Sprite> { art, art, art }, new List<Sprite> { art, art, art });
        });
        // Empty prefabs, registered only so their paths load.
        Prefab("Prefabs/FootstepDecal", go => { });
        Prefab("Prefabs/DestinationMarker", go => { });
        // The board prefabs are registered last, with the rest of the scene's prefabs.
        BoardPrefabs();
    }
}
