/*
 * Heads the teaching methods panel: Awake finds the child LessonMethodsListView and sets the
 * localized title, and GetAllTeachingMethods forwards the refresh to that child.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.ScenarioSetup
{
    public class MethodListView : MonoBehaviour
    {
        private LessonMethodsListView _lessonMethodsListPanel;

        public Text MethodsTitle;

        void Awake()
        {
            _lessonMethodsListPanel = GetComponentInChildren<LessonMethodsListView>();
            MethodsTitle.text = Localizer.Instance.GetString(StringId.TeachingMethodsTitle);
        }

        public void GetAllTeachingMethods()
        {
            // Without loaded editor state the child list is left untouched.
            if (InterLevelData.EditorGameState == null)
            {
                return;
            }

            _lessonMethodsListPanel.GetAllTeachingMethods();
        }
    }
}
