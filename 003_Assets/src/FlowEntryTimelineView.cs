/*
 * Shows a lecture action as a colored bar on the timeline and hides its name when best-fit text
 * would shrink below the minimum size.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class FlowEntryTimelineView : MonoBehaviour
{
	const int MIN_ALLOWED_FONT_SIZE = 8;
	RectTransform tr;
	Color textDefaultColor;

	public Text TeacherActionName;
	public Image TeacherActionIcon;
	public Image ActionColorBackground;

	void Awake()
	{
		tr = (RectTransform) transform;
		textDefaultColor = TeacherActionName.color;
	}

	int checkTextFontSize = -1;

	public void Resize(float anchorXMin, float anchorXMax)
	{
		tr.anchorMin = new Vector2(anchorXMin, tr.anchorMin.y);
		tr.anchorMax = new Vector2(anchorXMax, tr.anchorMax.y);
		// The value 2 makes Update wait two frames, so the text has been regenerated for the new
		// size or content before its best-fit size is checked; -1 means no check is pending.
		checkTextFontSize = 2;
	}

	public void SetContent(TeacherLecture lectureAction)
	{
		TeacherActionName.text = Localizer.Instance.GetString(lectureAction.StringId);
		ActionColorBackground.color = KarmaUtils.GetColor(lectureAction);
		TeacherActionIcon.sprite = KarmaUtils.GetTimelineIcon(lectureAction);

		checkTextFontSize = 2;
	}

	void Update()
	{
		if (checkTextFontSize > 0)
		{
			checkTextFontSize--;
			if (checkTextFontSize == 0)
			{
				// Below 8, the name is made fully transparent instead of being shown unreadably
				// small.
				if (TeacherActionName.cachedTextGenerator.fontSizeUsedForBestFit >= MIN_ALLOWED_FONT_SIZE)
					TeacherActionName.color = textDefaultColor;
				else
					TeacherActionName.color = Color.clear;
			}
		}
	}
}
