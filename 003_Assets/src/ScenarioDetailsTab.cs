/*
 * Setup tab that shows the scenario detail panels. It counts as completed once the user opens the
 * edit or student-details pop-up, and each time it opens it refreshes every panel in Panels.
 */
using System.Collections.Generic;
using Assets.Scripts.Managers;
using UnityEngine;
using UnityEngine.UI;

public class ScenarioDetailsTab : SetupTab
{
    /// <summary>
    /// List of all Panels
    /// </summary>
    public List<ScenarioDetailsPanel> Panels;

    public Button EditButton;
    public Button StudentDetails;
    public Button StartButton;
    public GameObject ScenarioButton; // one of the toggle buttons that display all the tabs
    public ScenarioSelectionTab ScenarioSelection;
    public ScenarioSetupView sview;
    public GameObject ScenarioHolder;
    #region Setup
    public override void Start()
    {
        base.Start();
        StringIdRaw = "LayoutSelectionTab"; // the name of the tab
    }

    #endregion
    private bool _defaultScenarioSelected;
    #region Unity Standard Methods

    /// <summary>
    /// Unity Awake
    /// </summary>
    private void Awake()
    {
        // The inspector value of StartButton is replaced by the Next button found under this path.
        StartButton = transform.Find("anim/ScenarioDetails/Next").GetComponent<Button>();

        // Both buttons mark the tab as complete before opening a pop-up in the setup view: index 3
        // for edit and 4 for student details.
        EditButton.onClick.AddListener(() => { _defaultScenarioSelected = true;
            Debug.Log("Button Called!!"+sview.CurrentTab);
            sview.PopUpPanel(3, true);
        });
        StudentDetails.onClick.AddListener(() => {
            _defaultScenarioSelected = true;
            Debug.Log("Button Called!!" + sview.CurrentTab);
            sview.PopUpPanel(4,true);
        });
        CreateScenarioButtons();
    }



    

    private void CreateScenarioButtons()
    {
      
    }

    public void RefreshPanels ()
    {
        // Overridden SetPanelInformation runs for subclasses such as the summary panel.
        foreach (ScenarioDetailsPanel detailspanels in Panels)
        {
            detailspanels.GetComponent<ScenarioDetailsPanel>().SetPanelInformation();
        }
    }
    #endregion

    /// <summary>
    /// Returns false until one of the two pop-up buttons has been clicked; nothing here resets it.
    /// </summary>
    public override bool IsCompleted()
    {
        return _defaultScenarioSelected;
    }



    public override void OnTabOpened()
    {
        base.OnTabOpened();

        RefreshPanels ();

        KarmaCursor.Set(KarmaCursorMode.Normal);
    }
}
