/*
 * Collapsible plan summary that lists the loaded scenario's lecture actions as numbered lines,
 * with an edit button leading to the LessonPlan menu. The text is rebuilt each time the view is
 * shown.
 */
using System;
using System.Text;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

namespace Plugins.Scripts.UI.Mobile
{
	public class PlanView : CollapsableView
	{
		[SerializeField] private Text _content;
		[SerializeField] private ScrollRect _scroll;
		[SerializeField] private Button _editButton;

		public Button EditButton => _editButton;

		private void Start()
		{
			_editButton.onClick.AddListener(() => { MenuNavigator.Proceed(false, MenuType.LessonPlan); });
		}

		private void Update()
		{
			// Scrolling is on only while the text is taller than the viewport.
			_scroll.enabled = _content.rectTransform.sizeDelta.y > _scroll.viewport.sizeDelta.y;
		}

		protected override void OnShow()
		{
			base.OnShow();
			Refresh();
		}

		public void Refresh()
		{
			StringBuilder o = new StringBuilder();
			var actions = InterLevelData.UnityGameState.Scenario.Flow.LectureActions;
			for (var i = 0; i < actions.Count; i++)
			{
				var pair = actions[i];
				// Each line numbers from 1 and shows only the first action of its entry, as in "1-
				// " plus the trimmed localized name.
				o.Append($"{i + 1}- {Localizer.Instance.GetString(pair.Actions[0].StringId).Trim()}");
				o.AppendLine();
			}

			_content.text = o.ToString();
		}
	}
}
