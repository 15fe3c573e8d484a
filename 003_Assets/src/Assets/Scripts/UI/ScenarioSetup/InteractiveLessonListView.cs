/*
 * Locates its Content child once in Awake and can empty that container.
 */
using System.Collections.Generic;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Assets.Scripts.UI.ScenarioSetup
{
    public class InteractiveLessonListView : MonoBehaviour
    {
        private List<BaseAction> _interactiveActionList;

        private GameObject _interactiveLessonMethodContent;


        private void Awake()
        {
            _interactiveLessonMethodContent = FindContentGO(gameObject);
        }

        /// <summary>
        /// Returns the first RectTransform named Content in a depth-first walk of GO and its active
        /// descendants, GO itself included, or null if none matches.
        /// </summary>
        public GameObject FindContentGO(GameObject GO)
        {
            foreach (RectTransform RT in GO.GetComponentsInChildren<RectTransform>())
            {
                if (RT.name == "Content")
                {
                    return RT.gameObject;
                }
            }

            return null;
        }

        public void GetAllMethods()
        {
            // Destroy is deferred to the end of the frame, so the children still exist until then.
            foreach (Transform child in _interactiveLessonMethodContent.transform)
            {
                Destroy(child.gameObject);
            }
        }
    }
}
