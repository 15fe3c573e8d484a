/*
 * Fills a student row with the name, icon and one stat bar for each of the five personality
 * scores, cloned from an inactive template.
 */
using Assets.Scripts;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;

namespace Plugins.Scripts.UI.Mobile
{
    public class StudentEntry : MonoBehaviour
	{
		[SerializeField]
		Image _image = null;
		[SerializeField]
		Transform _statsParent = null;
		[SerializeField]
		Text _text = null;
		[SerializeField, Space(10)]
		StatEntry _statPrefab = null;

		private void Start()
		{
			// The template stays hidden; AddStat activates each copy itself.
			_statPrefab.gameObject.SetActive(false);
		}

		public void Bind(Student student)
		{
			_text.text = student.FullName;
			_image.sprite = KarmaUtils.GetIcon(student);

			// Each Bind appends five rows; rows from an earlier Bind are not removed here.
			var pers = student.Personality;

			AddStat(Localizer.Instance.GetString(StringId.PersonalityOpenness), pers.O);
			AddStat(Localizer.Instance.GetString(StringId.PersonalityConscientiousness), pers.C);
			AddStat(Localizer.Instance.GetString(StringId.PersonalityExtraversion), pers.E);
			AddStat(Localizer.Instance.GetString(StringId.PersonalityAgreeableness), pers.A);
			AddStat(Localizer.Instance.GetString(StringId.PersonalityNeuroticism), pers.N);
		}

        private void AddStat(string stat, float amt)
        {
            // Copies are parented under _statsParent without keeping world position, then
            // activated and filled.
            var entry = Instantiate(_statPrefab, _statsParent, false);
            entry.gameObject.SetActive(true);
            entry.Set(stat, amt);
        }
    }
}
