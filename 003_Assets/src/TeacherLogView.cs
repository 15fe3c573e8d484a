/*
 * Shows a tabbed log of the teacher avatar's recorded actions for one lecture record.
 * SetLectureRecord must run before ShowElement, because ShowElement refilters the record into
 * method, technology and dealing lists and then redraws the last chosen tab. Each redraw marks its
 * tab button active, destroys the previous rows and builds one row per record through
 * CreateColumn. When a tab's list is empty, it shows a localized empty message instead. Tab clicks
 * redraw from the lists filtered at the latest show.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Actions;
using Assets.Scripts.Actions.Interfaces;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class TeacherLogView : UIElement {
    /// <summary>
    /// Set by SetLectureRecord and read only in SetLog, so it must be non-null by the time
    /// ShowElement runs.
    /// </summary>
    private LectureRecord _lectureRecord;
    /// <summary>
    /// Teacher records whose executable is a TeacherLectureExecutable; these are drawn on the
    /// Methods tab.
    /// </summary>
    private List<ActionRecord> _activityRecords = new List<ActionRecord>();
    /// <summary>
    /// Teacher records whose executable implements ITechExecutable; these are drawn on the
    /// Technology tab.
    /// </summary>
    private List<ActionRecord> _techRecords = new List<ActionRecord>();
    /// <summary>
    /// Teacher records that have a target action. This filter is independent of the others, so a
    /// record can also appear in another tab.
    /// </summary>
    private List<ActionRecord> _teacherDealings = new List<ActionRecord>();
    private List<MissionRecord> _missionRecords = new List<MissionRecord>();

    /// <summary>
    /// The thick cell backs method and technology rows (height 25, font 18); the thin cell backs
    /// dealing rows (height 32, font 12).
    /// </summary>
    private Sprite _bigColumn;
    private Sprite _smallColumn;
    private Sprite _columnPointer;
    private Sprite _activeTabBackground;
    private Sprite _deactiveTabBackground;

    private Button _methodsButton;
    private Button _techButton;
    private Button _dealingMethodButton;
    private Text _methodsButtonText;
    private Text _techButtonText;
    private Text _dealingMethodButtonText;
    private Text _label;
    private Text _emptyIndicatorText;

    private GameObject _itemPanelGO;
    /// <summary>
    /// The grid on the item panel; CreateColumn sets its cell height to the height of the row being
    /// added.
    /// </summary>
    private GridLayoutGroup layoutGroup;
    /// <summary>
    /// Blue colour that SetDeactiveAll gives every tab label; the chosen tab's label is then set to
    /// white.
    /// </summary>
    private Color _activeButtonColor;

    private enum TeacherLogTab {
        Methods,
        Technology,
        DealingMethods
    }

    /// <summary>
    /// Defaults to Methods, the first enum member, so the first show opens the Methods tab.
    /// </summary>
    private TeacherLogTab _activeTab;

    private void Awake() {
        Type = PanelTypes.TeacherLog;
        // Sprites are loaded once here and reused for every row that is drawn later.
        _bigColumn = KarmaResources.Load<Sprite>(PrefabType.TeacherLogThickCell);
        _smallColumn = KarmaResources.Load<Sprite>(PrefabType.TeacherLogThinCell);
        _columnPointer = KarmaResources.Load<Sprite>(PrefabType.TeacherLogBullet);
        _activeTabBackground = KarmaResources.Load<Sprite>(PrefabType.TeacherLogActiveTab);
        _deactiveTabBackground = KarmaResources.Load<Sprite>(PrefabType.TeacherLogDeactiveTab);

        _methodsButton = transform.Find("Wrapper/Methods").GetComponent<Button>();
        _techButton = transform.Find("Wrapper/Technology").GetComponent<Button>();
        _dealingMethodButton = transform.Find("Wrapper/Dealing Method").GetComponent<Button>();
        _methodsButtonText = _methodsButton.GetComponentInChildren<Text>();
        _techButtonText = _techButton.GetComponentInChildren<Text>();
        _dealingMethodButtonText = _dealingMethodButton.GetComponentInChildren<Text>();
        _label = transform.Find("Wrapper/Text_TeacherLog_Label").GetComponent<Text>();
        _emptyIndicatorText = transform.Find("Wrapper/Image_Mask/EmptyIndicator_Text").GetComponent<Text>();

        _methodsButtonText.text = Localizer.Instance.GetString(StringId.Methods);
        _techButtonText.text = Localizer.Instance.GetString(StringId.Technology);
        _dealingMethodButtonText.text = Localizer.Instance.GetString(StringId.Deals);
        _label.text = Localizer.Instance.GetString(StringId.TeacherLog);

        // Each click redraws first and then records the tab, so the next ShowElement reopens the
        // same tab.
        _methodsButton.onClick.AddListener(() => {
            SetActiveMethodLog();
            _activeTab = TeacherLogTab.Methods;
        });
        _techButton.onClick.AddListener(() => {
            SetActiveTechLog();
            _activeTab = TeacherLogTab.Technology;
        });
        _dealingMethodButton.onClick.AddListener(() => {
            SetActiveDealingMethodLog();
            _activeTab = TeacherLogTab.DealingMethods;
        });

        // Unlike the transform.Find lookups above, this searches the whole scene by path.
        _itemPanelGO = GameObject.Find("Wrapper/Image_Mask/Items_TeacherLog");
        // A top-left pivot and anchor make row positions count downward from the panel's top with
        // negative y.
        SetPivotLeftTop(_itemPanelGO.GetComponent<RectTransform>());
        layoutGroup = _itemPanelGO.GetComponent<GridLayoutGroup>();
        _activeButtonColor = new Color32(18, 104, 179, 255);

        // Hidden until a tab redraw finds its list empty.
        _emptyIndicatorText.gameObject.SetActive(false);
    }

    public override void ShowElement() {
        base.ShowElement();
        // The lists are rebuilt from the current lecture record on every show, so records added
        // since the last show appear.
        SetLog();
        switch (_activeTab) {
        case TeacherLogTab.Technology:
            SetActiveTechLog();
            break;
        case TeacherLogTab.DealingMethods:
            SetActiveDealingMethodLog();
            break;
        default:
            SetActiveMethodLog();
            break;
        }
    }

    /// <summary>
    /// The message text is only replaced when the tab is empty; otherwise the old text stays but is
    /// hidden.
    /// </summary>
    private void SetEmptyTab(bool empty, TeacherLogTab window) {
        if (empty) {
            switch (window) {
            case TeacherLogTab.DealingMethods:
                _emptyIndicatorText.text = Localizer.Instance.GetString(StringId.EmptyDealingsNoItem);
                break;
            case TeacherLogTab.Methods:
                _emptyIndicatorText.text = Localizer.Instance.GetString(StringId.EmptyActionsNoItem);

                break;
            case TeacherLogTab.Technology:
                _emptyIndicatorText.text = Localizer.Instance.GetString(StringId.EmptyTechnologyNoItem);
                break;
            }
        }
        _emptyIndicatorText.gameObject.SetActive(empty);
    }

    /// <summary>
    /// Each row shows the start time, the finish time and the localized action text. A FinishTime
    /// of -1 prints a blank in place of the finish time.
    /// </summary>
    private void SetActiveMethodLog() {
        SetActiveInit(_methodsButton, _methodsButtonText);
        string log = string.Empty;
        float lineSpace = 0f;
        foreach (var actionRecord in _activityRecords) {
            string finishTime = (actionRecord.FinishTime == -1) ? " " : Util.TimeFormat(actionRecord.FinishTime);
            log = Util.TimeFormat(actionRecord.StartTime) + " - " + finishTime + ": ";
            log += Localizer.Instance.GetString(actionRecord.ExecutableAction.Action.StringId) + "\n";
            // lineSpace is passed by ref so each call moves the next row further down.
            CreateColumn(log, ref lineSpace, _bigColumn, 25f);
        }
        SetEmptyTab(_activityRecords.Count == 0, TeacherLogTab.Methods);
    }

    private void SetActiveTechLog() {
        SetActiveInit(_techButton, _techButtonText);
        string log = string.Empty;
        float lineSpace = 0f;
        foreach (var actionRecord in _techRecords) {
            string finishTime = (actionRecord.FinishTime == -1) ? " " : Util.TimeFormat(actionRecord.FinishTime);
            log = Util.TimeFormat(actionRecord.StartTime) + " - " + finishTime + ": ";
            log += Localizer.Instance.GetString(actionRecord.ExecutableAction.Action.StringId) + "\n";
            CreateColumn(log, ref lineSpace, _bigColumn, 25f);
        }
        SetEmptyTab(_techRecords.Count == 0, TeacherLogTab.Technology);
    }

    /// <summary>
    /// Each dealing row has two lines: the localized target action (or "-" when there is none),
    /// then the action the teacher took.
    /// </summary>
    private void SetActiveDealingMethodLog() {
        SetActiveInit(_dealingMethodButton, _dealingMethodButtonText);
        string log = string.Empty;
        float lineSpace = 0f;
        foreach (var dealing in _teacherDealings) {

            log = Localizer.Instance.GetString(StringId.LectureMethodDealingFor) +
                  " : " + ((dealing.ExecutableAction.TargetExecutableAction == null) ?
                                                                                                       "-" :
                                Localizer.Instance.GetString(dealing.ExecutableAction.TargetExecutableAction.Action.StringId));
            log += "\n" + Localizer.Instance.GetString(StringId.LectureMethodDealingMade) +
                   " : " + Localizer.Instance.GetString(dealing.ExecutableAction.Action.StringId);
            // Dealing rows use the thin sprite at height 32, and CreateColumn then picks font size
            // 12 for them.
            CreateColumn(log, ref lineSpace, _smallColumn, 32f);
        }
        SetEmptyTab(_teacherDealings.Count == 0, TeacherLogTab.DealingMethods);
    }

    /// <summary>
    /// Shared first step of every tab redraw: all tabs get the inactive look, the given tab is
    /// highlighted, and the old rows are removed.
    /// </summary>
    private void SetActiveInit(Button button, Text buttonText) {
        SetDeactiveAll();
        button.image.sprite = _activeTabBackground;
        buttonText.color = Color.white;
        DestroyChildren(_itemPanelGO.transform);
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so the old rows still exist while the
    /// new ones are being added.
    /// </summary>
    private void DestroyChildren(Transform transform) {
        foreach (Transform child in transform) {
            Destroy(child.gameObject);
        }
    }

    private void SetDeactiveAll() {
        _methodsButton.image.sprite = _deactiveTabBackground;
        _methodsButtonText.color = _activeButtonColor;
        _techButton.image.sprite = _deactiveTabBackground;
        _techButtonText.color = _activeButtonColor;
        _dealingMethodButton.image.sprite = _deactiveTabBackground;
        _dealingMethodButtonText.color = _activeButtonColor;
    }

    /// <summary>
    /// Builds one row: a background image as wide as the item panel's parent, a text inset by 20
    /// with a width 50 smaller, and a square bullet half the row height. Starting at lineSpace 0
    /// with height 25, the row sits at y 0 and the next at -37.5; with height 32, the next sits at
    /// -48.
    /// </summary>
    private void CreateColumn(string logText, ref float lineSpace, Sprite column, float height) {
        layoutGroup.cellSize = new Vector2(layoutGroup.cellSize.x, height);
        var imageGO = new GameObject().AddComponent<Image>();
        imageGO.transform.SetParent(_itemPanelGO.transform);
        imageGO.sprite = column;
        SetPivotLeftTop(imageGO.rectTransform);
        imageGO.transform.localScale = new Vector3(1f, 1f, 1f);
        imageGO.rectTransform.sizeDelta
            = new Vector2(_itemPanelGO.transform.parent.GetComponent<RectTransform>().rect.width, height);
        imageGO.rectTransform.anchoredPosition = new Vector2(0, lineSpace);
        // Rows on the thick sprite get font size 18; all others get 12.
        var textGO = CreateText(logText, (column == _bigColumn) ? 18 : 12);
        textGO.transform.SetParent(imageGO.transform);
        textGO.transform.localScale = new Vector3(1f, 1f, 1f);
        textGO.rectTransform.sizeDelta
            = new Vector2(_itemPanelGO.transform.parent.GetComponent<RectTransform>().rect.width - 50, height);
        textGO.rectTransform.anchoredPosition = new Vector2(20f, -5f);
        var columnMarkerGO = new GameObject().AddComponent<Image>();
        columnMarkerGO.transform.SetParent(imageGO.transform);
        columnMarkerGO.sprite = _columnPointer;
        columnMarkerGO.transform.localScale = new Vector3(1f, 1f, 1f);
        columnMarkerGO.rectTransform.sizeDelta = new Vector2(height / 2, height / 2);
        columnMarkerGO.rectTransform.anchoredPosition = new Vector2(-textGO.rectTransform.sizeDelta.x / 2, 0);
        // Leaves a gap of half a row height between consecutive rows.
        lineSpace -= height * 1.5f;
    }

    /// <summary>
    /// Creates a black Text object, loading the log font on each call, and leaves parenting to the
    /// caller.
    /// </summary>
    private Text CreateText(string logText, int fontsize) {
        var text = new GameObject().AddComponent<Text>();
        text.text = logText;
        text.color = Color.black;
        var font = KarmaResources.Load<Font>(PrefabType.TeacherLogFont);
        text.font = font;
        text.fontSize = fontsize;
        return text;
    }

    /// <summary>
    /// Pivot and both anchors at (0, 1) pin the rect to its parent's top-left corner.
    /// </summary>
    private void SetPivotLeftTop(RectTransform rectTransform) {
        rectTransform.pivot = new Vector2(0, 1);
        rectTransform.anchorMax = new Vector2(0, 1);
        rectTransform.anchorMin = new Vector2(0, 1);
    }

    /// <summary>
    /// Only stores the record; nothing is redrawn until the next ShowElement.
    /// </summary>
    public void SetLectureRecord(LectureRecord lr) {
        _lectureRecord = lr;
    }

    private void SetLog() {
        // Keeps only actions performed by a TeacherAvatar; the three tab lists below are filtered
        // from this set.
        var actions = _lectureRecord.ActionRecords.FindAll(acRec => acRec.ExecutableAction.Actor is TeacherAvatar);
        _activityRecords = actions.FindAll(tRec => tRec.ExecutableAction is TeacherLectureExecutable);
        _techRecords = actions.FindAll(tRec => tRec.ExecutableAction is ITechExecutable);
        // Shares the lecture record's list rather than filtering it.
        _missionRecords = _lectureRecord.MissionRecords;
        _teacherDealings = actions.FindAll(tRec => tRec.ExecutableAction.TargetExecutableAction != null);

        string log = string.Empty;
        foreach (var missionRecord in _missionRecords) {
            log += Util.TimeFormat(missionRecord.StartTime) + " - " + Util.TimeFormat(missionRecord.FinishTime) + ": ";
            log += missionRecord.Success ?
                "[" + Localizer.Instance.GetString(StringId.Success) + "]" :
                "[" + Localizer.Instance.GetString(StringId.Failed) + "]";
            log += missionRecord.Mission.MissionText + "\n\n";
        }
    }
}
