/*
 * Shows the current scenario's classroom layout as a picture with a localized caption, and fills a
 * list with one entry per student in the classroom. Showing the view calls Refresh, which rebuilds
 * the whole list each time it runs. The entry prefab is hidden in Start and kept as a template, so
 * only active children are treated as generated entries.
 */
using System.Linq;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;

namespace Plugins.Scripts.UI.Mobile
{
    public class StudentsAndLayoutView : CollapsableView
    {
        [SerializeField]
        private Transform _studentsParent;
        [SerializeField]
        private Image _layoutImage;
        [SerializeField]
        private Text _layoutText;
        [SerializeField, Space(10f)]
        private StudentEntry _studentEntryPrefab;
        public Image LayoutImage => _layoutImage;

        private void Start()
        {
            _studentEntryPrefab.gameObject.SetActive(false);
        }

        protected override void OnShow()
        {
            base.OnShow();

            Refresh();
        }

        public void Refresh()
        {
            // Any state other than the three named ones falls back to flat colors. The chosen id
            // is used both as the sprite name under WebPlayerResources and as the localization
            // key.
            var layoutId = (ClassroomState)InterLevelData.EditorGameState.Scenario.ClassroomState switch
            {
                ClassroomState.FourCorners => ScenarioManagerLibrary.LocalizationNamespace.StringId.Classroom_4_Colors,
                ClassroomState.NoTwoCorners => ScenarioManagerLibrary.LocalizationNamespace.StringId.Classroom_No_2_Colors,
                ClassroomState.TwoLayers => ScenarioManagerLibrary.LocalizationNamespace.StringId.Classroom_Two_Layered,
                _ => ScenarioManagerLibrary.LocalizationNamespace.StringId.Classroom_Flat_Colors,
            };
            _layoutImage.sprite = Resources.Load<Sprite>($"WebPlayerResources/{layoutId}");
            _layoutText.text = ScenarioManagerLibrary.LocalizationNamespace.Localizer.Instance.GetString(layoutId);

            // Inactive children, such as the hidden template, are skipped so they survive. ToList
            // fixes the set before anything is destroyed, so entries created below are never in
            // it.
            var children = _studentsParent.Cast<Transform>().Select(x => x.gameObject).Where(x => x.gameObject.activeSelf).ToList();
            // Destroy all
            foreach (var child in children)
            {
                Destroy(child);
            }
            // Instantiate
            foreach (var student in InterLevelData.ScenarioEnvironment.Classroom.Students)
            {
                var entry = Instantiate(_studentEntryPrefab, _studentsParent, false);
                entry.gameObject.SetActive(true);
                entry.Bind(student);
            }
        }
    }
}
