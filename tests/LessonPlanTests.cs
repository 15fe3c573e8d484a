using System.IO;
using System.Linq;
using Assets.Scripts.UI.MobileUI;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The lesson plan editor (J6) on the shipped scenario's plan (intro 60, mid 120, outro 60: the whole 240 of the lesson).
/// The scene's objects are made here; the flow elements and palette buttons the editor makes from its prefabs
/// (which only the Unity project holds) are made here as those prefabs would give them.
/// </summary>
public class LessonPlanTests
{
    private sealed class Scene
    {
        public MobileLessonFlowView FlowView;
        public Transform[] Sections;
        public MobileLessonDropTrashHandler Trash;
        public MobileLessonPlanMessageBox MessageBox;
    }

    private static GameObject Node(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.SetActive(active);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>The shipped scenario as the editor's game state and the lesson plan screen showing its flow.</summary>
    private static Scene OpenShippedPlan()
    {
        Game.NewEngine();
        Game.Boot();
        var path = Path.Combine(Game.StreamingAssets, "Scenarios", Localizer.Instance.CurrentLanguage.ToString(), "1", "gameState.xml");
        InterLevelData.EditorGameState = InterLevelData.ScenarioManager.LoadGameState(path);

        var canvas = Node("Canvas", null);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);

        // The panel's sound is the one the handlers play; its OnEnable lists the methods from a prefab, so it stays off here.
        var panelGo = Node("LessonPlanPanel", canvas, false);
        var panel = panelGo.AddComponent<LessonPlanPanel>();
        panel.ConfirmButton = Node("Confirm", panelGo).AddComponent<Button>();
        panel.DiscardButton = Node("Discard", panelGo).AddComponent<Button>();
        panel.enabled = false;
        panelGo.SetActive(true);

        var eventView = Node("EventView", panelGo).AddComponent<MobileEventView>();
        eventView.EventHolder = eventView.transform;
        eventView.DescriptionText = Node("Description", panelGo).AddComponent<Text>();

        var cursorHolder = Node("TimeHandler", panelGo, false);
        cursorHolder.AddComponent<MobileTimeHandler>().TimeCursor = Node("TimeCursor", cursorHolder);
        cursorHolder.SetActive(true);

        var boxGo = Node("MessageBox", panelGo, false);
        var box = boxGo.AddComponent<MobileLessonPlanMessageBox>();
        box.MessageBoxGo = Node("Box", boxGo, false);
        box.MessageText = Node("Text", box.MessageBoxGo).AddComponent<TextMeshProUGUI>();
        boxGo.SetActive(true);

        var viewGo = Node("LessonFlowView", panelGo, false);
        var view = viewGo.AddComponent<MobileLessonFlowView>();
        view.LessonFlowElementHolder = viewGo.transform;
        view.TrashHandler = Node("Trash", panelGo).AddComponent<MobileLessonDropTrashHandler>();
        view.DragTint = Node("DragTint", panelGo);
        var slots = new[] { LessonPlanSlot.Introduction, LessonPlanSlot.Learning_TeachingProcess, LessonPlanSlot.MeasurementAndEvaluation };
        var names = new[] { "StartSection", "MidSection", "EndSection" };
        for (var i = 0; i < 3; i++)
        {
            var section = Node(names[i], viewGo);
            section.AddComponent<MobileLessonDropHandler>().LessonPlanSlot = slots[i];
            view.SectionHolders.Add(section.transform);
            var helper = Node("DropHelper" + i, viewGo).AddComponent<MobileDropHelper>();
            helper.Init(section.GetComponent<MobileLessonDropHandler>());
            view.DropHelpers.Add(helper);
        }
        viewGo.SetActive(true);

        // The elements MobileLessonFlowView.Init makes for the flow, one per lecture in its slot's section.
        foreach (var tuple in InterLevelData.EditorGameState.Scenario.Flow.LectureActions)
        {
            var action = (TeacherLecture)tuple.Actions[0];
            var element = Node(tuple.Name, view.SectionHolders[(int)action.LessonPlanSlot - 1].gameObject);
            element.AddComponent<Image>();
            element.AddComponent<MobileLessonDragHandler>();
            var flowElement = element.AddComponent<MobileLessonFlowElement>();
            flowElement.Icon = Node("Icon", element).AddComponent<Image>();
            flowElement.Title = Node("Title", element).AddComponent<Text>();
            flowElement.Lesson = new FlowEntryLesson(action, tuple.Triggers[0], tuple);
        }

        StandIn.Player.Frame();
        return new Scene { FlowView = view, Sections = view.SectionHolders.ToArray(), Trash = view.TrashHandler, MessageBox = box };
    }

    /// <summary>A drag from <paramref name="dragged"/> dropped on <paramref name="target"/>, as the event system passes it.</summary>
    private static void DragAndDrop(GameObject dragged, IDropHandler target)
    {
        var data = new PointerEventData(null) { pointerDrag = dragged };
        foreach (var handler in dragged.GetComponents<IBeginDragHandler>()) handler.OnBeginDrag(data);
        target.OnDrop(data);
        foreach (var handler in dragged.GetComponents<IEndDragHandler>()) handler.OnEndDrag(data);
    }

    private static string[] Plan(LectureFlow flow) =>
        flow.LectureActions.Select(t => t.Name + ":" + t.Actions[0].GetType().Name + ":" + ((TeacherLecture)t.Actions[0]).LessonPlanSlot
                                        + ":" + t.Actions[0].Duration + "@" + t.Triggers[0].Time).ToArray();

    [Fact]
    public void TrashingAMethodLeavesAPlanOfTwoThatSavesAndLoadsBackInOrder()
    {
        var scene = OpenShippedPlan();

        DragAndDrop(scene.Sections[1].GetChild(0).gameObject, scene.Trash);

        var flow = InterLevelData.EditorGameState.Scenario.Flow;
        Assert.Equal(new[] { "Intro:TeacherIntroQuestion:Introduction:60@0", "Outro:TeacherOutroQuiz:MeasurementAndEvaluation:60@180" }, Plan(flow));

        // The desktop editor's save (a numbered file under Predefined/<scenario>), read back as the program reads a plan.
        if (Directory.Exists("Predefined")) Directory.Delete("Predefined", true);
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

        // A palette button for the mid lesson, as MobileEventView makes it from its prefab.
        var buttonGo = Node("EventButton", scene.FlowView.transform.parent.Find("EventView").gameObject);
        buttonGo.AddComponent<Button>().targetGraphic = buttonGo.AddComponent<Image>();
        buttonGo.AddComponent<MobileLessonDragHandler>();
        var eventButton = buttonGo.AddComponent<MobileEventButton>();
        eventButton.BoardEventGameObject = Node("Board", buttonGo);
        eventButton.TabletEventGameObject = Node("Tablet", buttonGo);
        eventButton.Init(new FlowEntryLesson(InterLevelData.EditorGameState.Scenario.RewardingSettings.Actions.First(a => a is TeacherMidBook)));
        StandIn.Player.Frame();

        DragAndDrop(buttonGo, scene.Sections[1].GetComponent<MobileLessonDropHandler>());

        Assert.Equal(before, Plan(InterLevelData.EditorGameState.Scenario.Flow));
        Assert.True(scene.MessageBox.MessageBoxGo.activeSelf);
        Assert.Equal(Localizer.Instance.GetString(StringId.MOBILE_NO_MORE_TIME), scene.MessageBox.MessageText.text);
    }
}
