/*
 * Drives a two-page panel for saving an end-game report under a user-chosen file name. Show opens
 * the name-entry page, or the result page if this report was the last one saved successfully. Save
 * checks the name, refuses to overwrite an existing file, writes the report through KarmaUtils,
 * and then shows the result page whether the write worked or not.
 */
using System.IO;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class ScoreViewSavePanel : MonoBehaviour
{

	[SerializeField]
	GameObject[] pages;

	[SerializeField]
	InputField reportNameInputField;

	[SerializeField]
	Text savedText;

	[SerializeField]
	Text errorText;

	Assets.Scripts.EndGameReport lastSavedReport;
	Assets.Scripts.EndGameReport report;

	/// <summary>
	/// Captured in Awake so the field's colour can be restored after an invalid name.
	/// </summary>
	Color reportNameInputFieldDefaultBg;
	Color reportNameInputFieldInvalidBg = new Color(1f, 0.3f, 0.25f, 1f);

	void Awake()
	{
		reportNameInputFieldDefaultBg = reportNameInputField.targetGraphic.color;
	}

	public void Show(Assets.Scripts.EndGameReport report)
	{
		this.report = report;

		gameObject.SetActive(true);

		if (lastSavedReport == report)
			Show(1);
		else
			Show(0);
	}

	/// <summary>
	/// Activates only the page at pageIndex; an out-of-range index hides every page.
	/// </summary>
	void Show(int pageIndex)
	{
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActive(i == pageIndex);
		}
	}

	public void Save()
	{
		string reportName = reportNameInputField.text;

		// Rejects empty names, names with characters not allowed in file names, and
		// whitespace-only names such as "   ".
		if (reportName.Length == 0
			|| reportName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
			|| reportName.Trim().Length == 0)
		{
			reportNameInputField.targetGraphic.color = reportNameInputFieldInvalidBg;
			errorText.text = Localizer.Instance.GetString(StringId.TEXT_SCOREVIEW_INVALIDREPORTNAMEWARNING);
			return;
		}

		string savePath = Path.Combine(KarmaUtils.ReportsSaveDir, reportName + ".csr");

		// An existing file of the same name is never overwritten; the user must pick another name.
		if (File.Exists(savePath))
		{
			reportNameInputField.targetGraphic.color = reportNameInputFieldInvalidBg;
			errorText.text = Localizer.Instance.GetString(StringId.TEXT_SCOREVIEW_REPORTNAMETAKENWARNING);
			return;
		}
		reportNameInputField.targetGraphic.color = reportNameInputFieldDefaultBg;
		errorText.text = string.Empty;

		if (KarmaUtils.SaveReport(report, savePath))
		{
			savedText.text = Localizer.Instance.GetString(StringId.TEXT_SCOREVIEW_REPORTSAVEDTO, savePath);
			// Only a successful save is remembered, so after a failure Show returns to the
			// name-entry page.
			lastSavedReport = report;
		}
		else
		{
			savedText.text = Localizer.Instance.GetString(StringId.TEXT_SCOREVIEW_UNABLETOSAVEREPORT);
		}
		Show(1);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
