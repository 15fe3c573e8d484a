/*
 * Lists saved reports as buttons once at Start, keeps at most one of them selected, and shows a
 * chosen report in the score view.
 */
using Assets.Scripts;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace

public class ReportsTab : SetupTab
{
    [SerializeField]
    private RectTransform reportsParent;
    [SerializeField]
    private ReportHolderButton reportHolderPrefab;
    [SerializeField]
    private ScoreView scoreView;
    [SerializeField]
    private Text emptyText;

    private ReportHolderButton selectedButton = null;

    public override void Start()
    {
        base.Start();
        InitializeReportButtons();
    }

    public override void OnTabOpened()
    {
        base.OnTabOpened();
    }

    private void InitializeReportButtons()
    {
        var saveDir = KarmaUtils.ReportsSaveDir;

        if (System.IO.Directory.Exists(saveDir))
        {
            // Only .csr files directly in the reports folder are listed, not those in subfolders.
            var reports = System.IO.Directory.GetFiles(saveDir, "*.csr", System.IO.SearchOption.TopDirectoryOnly);

            for (int i = 0; i < reports.Length; i++)
            {
                var reportButton = Instantiate(reportHolderPrefab, reportsParent, false);

                reportButton.Init(this, reports[i]);

                reportButton.OnClick += OnReportHolderClicked;
            }

            // The empty message appears only when the folder exists but holds no reports; a
            // missing folder leaves it hidden.
            emptyText.gameObject.SetActive(reports.Length == 0);
        }
        else {
            emptyText.gameObject.SetActive(false);
        }
    }

    public void ShowReport(EndGameReport report) {

        this.scoreView.gameObject.SetActive(true);
        // The view is activated before SetResults fills it.
        scoreView.SetResults(report, false);

    }

    public void HideReport() {
        this.scoreView.gameObject.SetActive(false);
    }

    private void OnReportHolderClicked(ReportHolderButton obj)
    {
        // Clicking the already selected button does nothing; otherwise the old one is deselected
        // before the new one is selected.
        if (obj != selectedButton)
        {
            if (selectedButton != null)
                selectedButton.Deselect();
            selectedButton = obj;
            if (selectedButton != null)
                selectedButton.Select();
        }
    }

    public void ReturnToMenu() {
        KarmaNetwork.LoadLevel("MainMenuScene");
    }
}
