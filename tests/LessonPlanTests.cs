/*
 * Rebuilds the lesson plan editor by hand: a panel holding a method list, an event view, a time
 * handler, a message box and a flow view. The flow view has three sections, each with a drop
 * helper bound to the Introduction, Learning_TeachingProcess and MeasurementAndEvaluation slots in
 * that order. Drags are replayed by calling the handlers directly, and Plan reads the editor game
 * state's flow back as strings. The tests cover a plan built from empty, saved and loaded again; a
 * drop refused because no time is left; a drop shortened to the remaining time; and Discard
 * bringing back the plan the panel opened with.
 */
using System.IO;
using System.Linq;
using Assets.Scripts.UI.MobileUI;
using Plugins.Scripts.UI.Mobile;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The lesson plan editor on the shipped scenario's plan (intro 60, mid 120, outro 60: the whole 240 of the lesson).
/// The scene's objects are made here, and the three prefabs the editor instantiates (method button, event button,
/// flow element), which only the Unity project holds, are built here as those prefabs hold them.
/// </summary>
public class LessonPlanTests
{
    /// <summary>
    /// What the tests reach after opening the editor. Sections are in slot order and hold one
    /// element each for the shipped plan.
    /// </summary>
    private sealed class PlanEditor
    {
        public LessonPlanPanel Panel;
        public MobileLessonFlowView FlowView;
        public Transform[] Sections;
        public MobileLessonDropTrashHandler Trash;
        public MobileLessonPlanMessageBox MessageBox;
    }

    private static GameObject Node(string name, GameObject parent, bool active = true)
    {
        // The object is created first and then given its active state. Pass false for anything
        // whose Awake should wait.
        var go = Scene.Child(name, parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>The prefabs under the paths KarmaResources gives them (UI/...), built inactive as assets are.</summary>
    private static void AddPrefabs()
    {
        var method = Node("MobileTeachingMethodButton", null, false);
        // The button's target graphic is the Image on the same object.
        method.AddComponent<Button>().targetGraphic = method.AddComponent<Image>();
        var methodButton = method.AddComponent<MobileTeachingMethodButton>();
        methodButton.Icon = Node("Icon", method).AddComponent<Image>();
        methodButton.TitleText = Node("Title", method).AddComponent<Text>();
        // Registered under the path the editor instantiates from, so the editor clones this
        // object.
        StandIn.Player.AddResource("UI/MobileTeachingMethodButton", method);

        var evt = Node("MobileEventButton", null, false);
        evt.AddComponent<Button>().targetGraphic = evt.AddComponent<Image>();
        evt.AddComponent<MobileLessonDragHandler>();
        var eventButton = evt.AddComponent<MobileEventButton>();
        eventButton.Icon = Node("Icon", evt).AddComponent<Image>();
        eventButton.Title = Node("Title", evt).AddComponent<Text>();
        eventButton.BoardEventGameObject = Node("Board", evt);
        eventButton.TabletEventGameObject = Node("Tablet", evt);
        StandIn.Player.AddResource("UI/MobileEventButton", evt);

        var element = Node("MobileLessonFlowElement", null, false);
        element.AddComponent<Image>();
        element.AddComponent<MobileLessonDragHandler>();
        var flowElement = element.AddComponent<MobileLessonFlowElement>();
        flowElement.Icon = Node("Icon", element).AddComponent<Image>();
        flowElement.Title = Node("Title", element).AddComponent<Text>();
        StandIn.Player.AddResource("UI/MobileLessonFlowElement", element);
    }

    /// <summary>The shipped scenario as the editor's game state and the lesson plan panel opened on it.</summary>
    private static PlanEditor OpenShippedPlan()
    {
        Game.NewEngine();
        Game.Boot();
        var path = Path.Combine(Game.StreamingAssets, "Scenarios", Localizer.Instance.CurrentLanguage.ToString(), "1", "gameState.xml");
        // The plan is loaded through the scenario manager into the editor's game state, the state
        // the panel edits.
        InterLevelData.EditorGameState = InterLevelData.ScenarioManager.LoadGameState(path);
        AddPrefabs();

        var canvas = Node("Canvas", null);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);

        // The panel starts inactive and disabled, so none of its callbacks run while its fields
        // are still null.
        var panelGo = Node("LessonPlanPanel", canvas, false);
        var panel = panelGo.AddComponent<LessonPlanPanel>();
        panel.enabled = false;
        panel.ConfirmButton = Node("Confirm", panelGo).AddComponent<Button>();
        panel.DiscardButton = Node("Discard", panelGo).AddComponent<Button>();
        panel.LessonMethodContent = Node("MethodList", panelGo).transform;

        panel.EventContentView = Node("EventView", panelGo).AddComponent<MobileEventView>();
        // The event buttons are created as children of the view itself. DropMethod reads them
        // through EventButtons.
        panel.EventContentView.EventHolder = panel.EventContentView.transform;
        panel.EventContentView.DescriptionText = Node("Description", panelGo).AddComponent<Text>();

        Node("TimeHandler", panelGo).AddComponent<MobileTimeHandler>().TimeCursor = Node("TimeCursor", panelGo);

        var box = Node("MessageBox", panelGo).AddComponent<MobileLessonPlanMessageBox>();
        // The box starts hidden. A refused drop shows it, which the no-time test checks through
        // activeSelf.
        box.MessageBoxGo = Node("Box", box.gameObject, false);
        box.MessageText = Node("Text", box.MessageBoxGo).AddComponent<TextMeshProUGUI>();

        var viewGo = Node("LessonFlowView", panelGo);
        var view = panel.LessonFlowView = viewGo.AddComponent<MobileLessonFlowView>();
        view.LessonFlowElementHolder = viewGo.transform;
        view.TrashHandler = Node("Trash", panelGo).AddComponent<MobileLessonDropTrashHandler>();
        view.DragTint = Node("DragTint", panelGo);
        var slots = new[] { LessonPlanSlot.Introduction, LessonPlanSlot.Learning_TeachingProcess, LessonPlanSlot.MeasurementAndEvaluation };
        var names = new[] { "StartSection", "MidSection", "EndSection" };
        // Section i gets slot i and a drop helper bound to it. DropHelpers[i] therefore drops into
        // section i, the index DropMethod uses.
        for (var i = 0; i < 3; i++)
        {
            var section = Node(names[i], viewGo).AddComponent<MobileLessonDropHandler>();
            section.LessonPlanSlot = slots[i];
            view.SectionHolders.Add(section.transform);
            var helper = Node("DropHelper" + i, viewGo).AddComponent<MobileDropHelper>();
            helper.Init(section);
            view.DropHelpers.Add(helper);
        }

        // Awake first, then the panel is opened (OnEnable): the engine stand-in would run OnEnable inside Awake's
        // AddComponent<AudioSource>, before Awake keeps that source for PlayButtonClick.
        panelGo.SetActive(true);
        panel.enabled = true;
        StandIn.Player.Frames(2);
        return new PlanEditor { Panel = panel, FlowView = view, Sections = view.SectionHolders.ToArray(), Trash = view.TrashHandler, MessageBox = box };
    }

    /// <summary>A drag from <paramref name="dragged"/> dropped on <paramref name="target"/>, as the event system passes it.</summary>
    private static void DragAndDrop(GameObject dragged, IDropHandler target)
    {
        // The event data has no event system. The begin-drag, drop and end-drag order follows the
        // EventSystem's. Every begin-drag and end-drag handler on the dragged object is called,
        // and a frame then lets the editor apply the change.
        var data = new PointerEventData(null) { pointerDrag = dragged };
        foreach (var handler in dragged.GetComponents<IBeginDragHandler>()) handler.OnBeginDrag(data);
        target.OnDrop(data);
        foreach (var handler in dragged.GetComponents<IEndDragHandler>()) handler.OnEndDrag(data);
        StandIn.Player.Frame();
    }

    /// <summary>A tap on the method's button in the list, then its first event dragged onto the section's drop helper.</summary>
    private static void DropMethod<T>(PlanEditor scene, int section)
    {
        // First throws if no listed method has the requested type. Tapping the button fills the
        // event view with that method's events.
        scene.Panel.LessonMethodContent.GetComponentsInChildren<MobileTeachingMethodButton>()
            .First(b => b.Lecturetype == typeof(T)).GetComponent<Button>().onClick.Invoke();
        StandIn.Player.Frame();
        DragAndDrop(scene.Panel.EventContentView.EventButtons[0].gameObject, scene.FlowView.DropHelpers[section]);
    }

    /// <summary>
    /// Each action becomes "Name:ActionType:Slot:Duration@TriggerTime", built from its first action
    /// and first trigger. For example:
    /// "TeacherMidBook:TeacherMidBook:Learning_TeachingProcess:120@60".
    /// </summary>
    private static string[] Plan(LectureFlow flow) =>
        flow.LectureActions.Select(t => t.Name + ":" + t.Actions[0].GetType().Name + ":" + ((TeacherLecture)t.Actions[0]).LessonPlanSlot
                                        + ":" + t.Actions[0].Duration + "@" + t.Triggers[0].Time).ToArray();

    [Fact]
    public void APlanOfEachShippedMethodDroppedOnTheTimelineSavesAndLoadsBackInOrder()
    {
        var scene = OpenShippedPlan();
        // The shipped plan is emptied by dragging each section's single element to the trash.
        foreach (var section in scene.Sections) DragAndDrop(section.GetChild(0).gameObject, scene.Trash);
        Assert.Empty(InterLevelData.EditorGameState.Scenario.Flow.LectureActions);

        // The mid lesson first, then the intro before it: the intro takes time 0 and moves the mid lesson to 60.
        DropMethod<TeacherMidBook>(scene, 1);
        DropMethod<TeacherIntroQuestion>(scene, 0);
        DropMethod<TeacherOutroQuiz>(scene, 2);

        var flow = InterLevelData.EditorGameState.Scenario.Flow;
        Assert.Equal(new[] { "TeacherIntroQuestion:TeacherIntroQuestion:Introduction:60@0", "TeacherMidBook:TeacherMidBook:Learning_TeachingProcess:120@60",
            "TeacherOutroQuiz:TeacherOutroQuiz:MeasurementAndEvaluation:60@180" }, Plan(flow));

        // The desktop editor's save (a numbered file under Predefined/<scenario>), read back as the program reads a plan.
        if (Directory.Exists("Predefined")) Directory.Delete("Predefined", true);
        // The view stays inactive, so only SaveLessonPlan runs.
        Node("LessonPlanView", null, false).AddComponent<LessonPlanView>().SaveLessonPlan();
        var loaded = KarmaUtils.LoadLessonPlan(Path.Combine("Predefined", InterLevelData.EditorGameState.Scenario.Name, "0.xml"));
        Directory.Delete("Predefined", true);

        Assert.Equal(Plan(flow), Plan(loaded));
        Assert.All(loaded.LectureActions, t => Assert.IsType<TimeTrigger>(t.Triggers[0]));
    }

    [Fact]
    public void ADropIntoAFullLessonIsRefusedWithTheNoMoreTimeMessage()
    {
        var scene = OpenShippedPlan();
        var before = Plan(InterLevelData.EditorGameState.Scenario.Flow);

        // The shipped plan already fills the lesson's time, so this drop must leave the plan and
        // the section's single element unchanged.
        DropMethod<TeacherMidBook>(scene, 1);

        Assert.Equal(before, Plan(InterLevelData.EditorGameState.Scenario.Flow));
        Assert.Equal(1, scene.Sections[1].childCount);
        Assert.True(scene.MessageBox.MessageBoxGo.activeSelf);
        Assert.Equal(Localizer.Instance.GetString(StringId.MOBILE_NO_MORE_TIME), scene.MessageBox.MessageText.text);
    }

    [Fact]
    public void ADropIntoTheLastMinutesIsShortenedToThemAndTheMethodKeepsItsLength()
    {
        var scene = OpenShippedPlan();
        DragAndDrop(scene.Sections[2].GetChild(0).gameObject, scene.Trash);
        var flow = InterLevelData.EditorGameState.Scenario.Flow;
        // After the outro is removed, the intro's 60 plus a mid lesson stretched to 160 leaves 20
        // of the 240 seconds. The quiz dropped next is cut to those 20.
        flow.LectureActions[1].Actions[0].Duration = 160;

        DropMethod<TeacherOutroQuiz>(scene, 2);

        Assert.Equal(20, flow.LectureActions[2].Actions[0].Duration);
        // The shortening applies only to the plan's copy. The method's entry in the rewarding
        // settings keeps its 60.
        Assert.Equal(60, InterLevelData.EditorGameState.Scenario.RewardingSettings.Actions.OfType<TeacherOutroQuiz>().Single().Duration);
    }

    [Fact]
    public void DiscardRestoresThePlanTheOpenedPanelKept()
    {
        var scene = OpenShippedPlan();
        // A navigator whose current menu is the lesson plan, so that Discard has a menu to leave.
        var nav = Scene.NewNavigator(MenuType.LessonPlan, out _, out _);
        var before = Plan(InterLevelData.EditorGameState.Scenario.Flow);
        DragAndDrop(scene.Sections[1].GetChild(0).gameObject, scene.Trash);
        Assert.NotEqual(before, Plan(InterLevelData.EditorGameState.Scenario.Flow));

        scene.Panel.DiscardButton.onClick.Invoke();
        // Two frames give the discard time to restore the plan and move the navigator to the Plan
        // menu.
        StandIn.Player.Frames(2);

        Assert.Equal(before, Plan(InterLevelData.EditorGameState.Scenario.Flow));
        Assert.Equal(MenuType.Plan, nav.CurrentMenu);
    }
}
