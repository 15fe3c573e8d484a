/*
 * Shows one button per saved report. Init fills the name, user and date from the report summary
 * and relays clicks through OnClick, while Select, Deselect and the pointer handlers recolor the
 * button. The full report is loaded only when ShowDetailedReport first needs it, and it is handed
 * to the owning ReportsTab.
 */
using System;
using Assets.Scripts;
using Assets.Scripts.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ReportHolderButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public event Action<ReportHolderButton> OnClick;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private Button button;

    /// <summary>
    /// ColorBlock is a struct, so every change is made on this copy and then assigned back to
    /// button.colors.
    /// </summary>
    ColorBlock buttonColorBlock;

    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text usernameText;
    [SerializeField]
    private Text dateText;

    private string reportPath;
    private EndGameReport report;
    private ReportsTab manager;

    private Color hoverColor = new Color32(255, 192, 41, 255);
    private Color selectedColor = new Color32(255, 152, 41, 255);
    private bool isSelected = false;
    private Color currentColor;

    public void Init(ReportsTab manager, string reportPath)
    {
        this.manager = manager;
        this.reportPath = reportPath;

        var reportSumamry = KarmaUtils.LoadReportSummary(reportPath);

        // When no summary loads, the labels stay as in the prefab and no click listener is added,
        // so the button never raises OnClick.
        if (reportSumamry != null) {

            nameText.text = System.IO.Path.GetFileNameWithoutExtension(reportPath);
            usernameText.text = reportSumamry.Username;
            dateText.text = reportSumamry.Date;

            var anim = GetComponent<Animator>();
            anim.SetBool("Loaded", true);
            anim.SetInteger("Played", -1);

            buttonColorBlock = button.colors;

            button.onClick.AddListener(delegate {
                if (OnClick != null)
                    OnClick(this);
            });
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // While the button is selected, hovering keeps the selected color, so the selection does
        // not flicker to the hover color.
        if (isSelected)
        {
            buttonColorBlock.highlightedColor = selectedColor;
            button.colors = buttonColorBlock;
        }
        else {
            buttonColorBlock.highlightedColor = hoverColor;
            button.colors = buttonColorBlock;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isSelected)
        {
            // currentColor is the color that Select or Deselect last set.
            buttonColorBlock.highlightedColor = currentColor;
            button.colors = buttonColorBlock;
        }
        else {
            buttonColorBlock.highlightedColor = Color.white;
            button.colors = buttonColorBlock;
        }
    }

    public void Select() {
        buttonColorBlock.normalColor = selectedColor;
        buttonColorBlock.highlightedColor = selectedColor;
        button.colors = buttonColorBlock;
        currentColor = selectedColor;

        isSelected = true;
    }

    public void Deselect() {
        buttonColorBlock.normalColor = Color.white;
        button.colors = buttonColorBlock;
        currentColor = Color.white;
        isSelected = false;
    }

    /// <summary>
    /// The report is loaded from disk once and cached in report for later calls.
    /// </summary>
    public void ShowDetailedReport() {
        if (report == null)
        {
            report = KarmaUtils.LoadReport(reportPath);
        }

        manager.ShowReport(report);
    }
}
