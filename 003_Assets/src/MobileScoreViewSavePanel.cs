/*
 * Lets the player save the current report under a typed name. Init receives the report and the
 * owning score view and clears the fields, Save checks the name and writes the file, and Discard
 * returns to the results tab. Init has to run before either button is used, since both read the
 * fields it sets.
 */
using System;
using System.IO;
using Assets.Scripts;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class MobileScoreViewSavePanel : MonoBehaviour
{
    public Text ErrorText;
    public InputField InputField;
    public Button SaveButton;
    public Button DiscardButton;
    EndGameReport _report;
    MobileScoreView _mobileScoreView;
    public void Init(EndGameReport report, MobileScoreView scoreView)
    {
        _report = report;
        _mobileScoreView = scoreView;
        ErrorText.text = string.Empty;
        InputField.text = string.Empty;
    }

    public void Start()
    {
        SaveButton.onClick.AddListener(Save);
        DiscardButton.onClick.AddListener(() => _mobileScoreView.ChangeTab(false));
    }


    public void Save()
    {
        var name = InputField.text;
        // Rejects an empty name, a name containing a character not allowed in file names such as
        // '/', and a name made only of whitespace.
        if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.Trim().Length == 0)
        {
            ErrorText.text = Localizer.Instance.GetString(StringId.SaveMobileReport_err);
        }
        else
        {
            var path = Path.Combine(KarmaUtils.ReportsSaveDir, name + ".csr");
            // An existing file is reported as an error and is not overwritten.
            if (File.Exists(path))
            {
                ErrorText.text = Localizer.Instance.GetString(StringId.SaveExist_err);
            }
            else
            {
                ErrorText.text = string.Empty;

                if (KarmaUtils.SaveReport(_report, path))
                {
                    ErrorText.text = Localizer.Instance.GetString(StringId.SaveReport_Succ, path);
                    _mobileScoreView.ChangeTab(false);
                    // After one successful named save, the save button on the score view is
                    // disabled.
                    _mobileScoreView.SaveReportButton.interactable = false;
                }
                else
                {
                    ErrorText.text = Localizer.Instance.GetString(StringId.SaveReport_Err);
                }
            }
        }
    }

}
