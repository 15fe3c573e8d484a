/*
 * Shows end-of-lecture results on mobile. SetResults takes a report, picks the pass or fail
 * header, fills the stars and the three teacher score icons from the last snapshot, and writes an
 * automatic save of the report. The buttons wired in Start either open the feedback panel or
 * return to the menu, and open a detailed ScoreView that is created once and reused. ChangeTab
 * switches between the results panel and the named-save panel, which calls back into this view.
 */
using System;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using static InterLevelData;
using Plugins.Scripts.UI.Mobile;
using ScenarioManagerLibrary.LocalizationNamespace;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class MobileScoreView : UIElement
{
	public Button ScenariosButton;
	public Button SaveReportButton;
    public Button ReportDetailButton;
    public GameObject FeedbackPanel;

    [Header("Ribbon")]
    public GameObject RibbonGameObject;
    public Text LevelInfoText;

    [Header("Stars")]
    public List<Image> Stars;
    public Sprite FilledStar;
    public Sprite EmptyStar;


    [Header("Teacher Score Icons")]
    public Image Concentration;
	public Text ConcentrationValue;
    public List<Sprite> ConcentrationIcons;

    [Space(5.0f)]
    public Image Enjoyment;
    public Text EnjoymentValue;
    public List<Sprite> EnjoymentIcons;

    [Space(5.0f)]
    public Image Knowledge;
	public Text KnowledgeValue;
    public List<Sprite> KnowledgeIcons;

	[Space(5.0f)]
	public Text GeneralScoreValue;

    /// <summary>
    /// Set by SetResults and read by the detail view, the save panel and Save, so SetResults must
    /// run before any of them.
    /// </summary>
    private EndGameReport _report;
    [Space(10.0f)]
    public List<GameObject> Panels;
    public MobileScoreViewSavePanel MobileScoreViewSavePanel;
    public GameObject ReportViewPrefab;
    private ScoreView _reportView;

    private void Start()
    {
        ScenariosButton.onClick.AddListener(() =>
        {
            // The feedback panel appears until the stored flag equals exactly 1; only then does
            // the button go straight to the menu.
            if (PlayerPrefs.GetInt("FeedbackGiven", 0) != 1)
            {
                FeedbackPanel.SetActive(true);
            }
            else
            {
                ReturnToMenu();
            }

        });
        ReportDetailButton.onClick.AddListener(() =>
        {
            if (_reportView == null)
            {
                // Created on the first click and kept, so later clicks reuse the same instance.
                _reportView = Instantiate(ReportViewPrefab).GetComponentInChildren<ScoreView>();

            }
            _reportView.gameObject.SetActive(true);
            _reportView.SetResults(_report, false);
        });
    }

    public void SetResults(EndGameReport report)
    {
        _report = report;

        // A score of 50 counts as failure; 51 is the lowest passing score.
        var goodGrade = _report.LectureResult.Score > 50;

        RibbonGameObject.SetActive(goodGrade);

		LevelInfoText.text = Localizer.Instance.GetString(goodGrade ? StringId.LectureSuccessHeader : StringId.LectureFailureFeedbackHeader);

		GeneralScoreValue.text = Localizer.Instance.GetString(StringId.LectureScore, true) + _report.LectureResult.Score + "/100";

        SetStars();

        SetScore();

        Save();
    }

    private void SetScore()
    {
        // Last throws on an empty sequence, so the report needs at least one teacher snapshot. Its
        // x, y and z feed concentration, enjoyment and knowledge.
        var lastSnapshot = _report.LectureResult.TeacherSnapshots.Last();
        AssignScore(lastSnapshot.x, Concentration, ConcentrationValue, ConcentrationIcons);
        AssignScore(lastSnapshot.y, Enjoyment, EnjoymentValue, EnjoymentIcons);
        AssignScore(lastSnapshot.z, Knowledge, KnowledgeValue, KnowledgeIcons);
    }

    private void AssignScore(float score, Image icon, Text value, List<Sprite> sprites)
    {
        value.text = score + " / 100";

        // Icons run from best at index 0 to worst at index 2, so each list needs at least three
        // sprites. For example, 32.5 picks index 2, 50 picks index 1 and 66 picks index 0.
        if (score < 33)
        {
            icon.sprite = sprites[2];
            return;
        }

        if (score >= 33 && score < 66)
        {
            icon.sprite = sprites[1];
            return;
        }

        icon.sprite = sprites[0];
    }

    private void SetStars()
    {
        // Integer division means 32 gives 0 stars, 65 gives 1, 66 gives 2, and 99 or 100 give 3,
        // so with three star images full marks need 99.
        int stars = _report.LectureResult.Score / 33;
        for (int i = 0; i < Stars.Count; i++)
        {
            var star = Stars[i];

            star.sprite = stars > i ? FilledStar : EmptyStar;
        }
    }

    public void ReturnToMenu()
    {
        // The menu scene loads only after the user-progress coroutine calls back.
        StartCoroutine(KarmaUtils.GetUserProgress(AppConfig.UserInfo, () =>
    {
        if (KarmaNetwork.IsConnected)
        {
            // A networked session leaves the room first; offline play instead puts a loading
            // screen on top of its siblings before loading.
            PhotonNetwork.LeaveRoom();
            KarmaNetwork.LoadLevel("MainMenuScene");
        }
        else
        {
            var loadingscreen = KarmaResources.Load<GameObject>(PrefabType.LoadingScreen);
            Instantiate(loadingscreen).transform.SetAsLastSibling();
            KarmaNetwork.LoadLevel("MainMenuScene");
        }
        MenuNavigator.DelayedProceed(false, MenuType.Scenarios);
    }));
	}

    public void ChangeTab(bool isSavePanel)
    {
        Panels[0].SetActive(!isSavePanel);
        Panels[1].SetActive(isSavePanel);
        if (isSavePanel)
        {
            MobileScoreViewSavePanel.Init(_report, this);
        }
    }

    public void Save()
    {
        // "hh" is a 12-hour clock with no date, so two automatic saves of the same scenario in the
        // same minute, or twelve hours apart, produce the same file name.
        var name = _report.ScenarioName + "--" + System.DateTime.Now.ToString("hh--mm");
        var path = Path.Combine(KarmaUtils.ReportsSaveDir, name + ".csr");
        KarmaUtils.SaveReport(_report, path);
    }
}
