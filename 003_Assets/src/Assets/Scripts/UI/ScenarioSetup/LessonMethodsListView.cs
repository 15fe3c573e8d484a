/*
 * Builds the teaching-method button list for the scenario editor and tracks which button is
 * selected. Awake finds the child named "Content" to hold the buttons. GetAllTeachingMethods
 * clears old buttons and, for each lesson type in the lecture plan's available lessons, wraps the
 * matching reward action in a FlowEntryLesson, creates a method button prefab for it and wires its
 * click to SelectMethod. Selecting a button deselects the others and moves the image-pressed
 * subscription to it, so only the selected button forwards image presses to the image detail
 * panel.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.Scripts;

namespace Assets.Scripts.UI.ScenarioSetup
{
    public class LessonMethodsListView : MonoBehaviour
    {
        /// <summary>
        /// Rebuilt from scratch on every GetAllTeachingMethods call.
        /// </summary>
        private List<FlowEntryLesson> _flowEntryList;
        private GameObject _lessonMethodContent;
        /// <summary>
        /// Kept in step with the children of the content object and cleared with them, so
        /// GetMethodButton only sees the current buttons.
        /// </summary>
        private List<MethodButtonView> _methodButtons = new List<MethodButtonView>();
        public GameObject MethodHolder;
        public ImageDetailPanelView ImageDetailPanel;
        
        private void Awake()
        {
            // Resolved in Awake so the container exists before any call to GetAllTeachingMethods.
            _lessonMethodContent = FindContentGO(gameObject);
        }

        private void Start()
        {
            // Replaces any inspector-assigned panel with the first ImageDetailPanelView found in
            // the scene.
            this.ImageDetailPanel = FindObjectOfType<ImageDetailPanelView>();
        }

        public GameObject FindContentGO(GameObject GO)
        {
            // GetComponentsInChildren includes GO itself, so the first RectTransform named
            // "Content" in that order wins; null is returned when none has that name.
            var transforms = GO.GetComponentsInChildren<RectTransform>();
            foreach (var tr in transforms)
            {
                if (tr.name == "Content")
                {
                    return tr.gameObject;
                }
            }

            return null;
        }

        public MethodButtonView GetMethodButton(System.Type lectureType)
        {
            foreach (var mb in _methodButtons)
            {
                // Exact type equality, so a button for a subclass of lectureType does not match;
                // the first match is returned.
                if (mb.Lecturetype == lectureType)
                {
                    return mb;
                }
            }

            return null;
        }

        public void GetAllTeachingMethods()
        {
            foreach (Transform child in _lessonMethodContent.transform)
            {
                // Destroy takes effect at the end of the frame, so the old children still exist
                // during this call; clearing the list keeps lookups from returning them.
                Destroy(child.gameObject);
            }
            this._methodButtons.Clear();

            this._flowEntryList = new List<FlowEntryLesson>();

            //Create lecture flow entries whose action is already on the scenario reward actions
            foreach (var lessonType in InterLevelData.EditorGameState.Scenario.LecturePlan.AvailableLessons)
            {
                // Matches on the exact runtime type and uses the first such action; First throws
                // InvalidOperationException if no reward action has that type.
                this._flowEntryList.Add(new FlowEntryLesson(InterLevelData.EditorGameState.Scenario.RewardingSettings.Actions.First(x=>x.GetType() == lessonType)));
            }

            foreach (var flowEntryLesson in this._flowEntryList)
            {
                var btnGo = Instantiate(KarmaResources.Load<GameObject>(PrefabType.MethodButton), _lessonMethodContent.transform);
                var view = btnGo.GetComponent<MethodButtonView>();
                this._methodButtons.Add(view);
                view.Init(flowEntryLesson);
                // The lambda captures this iteration's view, so each button selects itself.
                btnGo.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        this.SelectMethod(view);
                    }
                );
            }
            // Every button starts deselected until the user clicks one.
            foreach (var view in this._methodButtons)
            {
                view.Deselect();
            }
        }

        private void SelectMethod(MethodButtonView view)
        {
            if (view.gameObject != null)
            {
                // Sends a synthetic pointer-enter event so the view's hover handlers run as if the
                // pointer had entered it.
                PointerEventData pointer = new PointerEventData(EventSystem.current);
                ExecuteEvents.Execute(view.gameObject, pointer, ExecuteEvents.pointerEnterHandler);
            }


            foreach (var v in this._methodButtons.Where((x)=>x != view))
            {
                v.Deselect();
                // Removing a handler that was never added has no effect, so every other button can
                // be unsubscribed without checking.
                v.MethodImagePressed -= this.OnMethodImagePressed;
            }
            view.Select();
            view.MethodImagePressed += this.OnMethodImagePressed;
            this.MethodHolder.GetComponent<VerticalList>().Sort();

        }

        private void OnMethodImagePressed(MethodParameterButtonView script)
        {
            this.OpenImageDetail(script);
        }

        public void OpenImageDetail(MethodParameterButtonView script)
        {
            this.ImageDetailPanel.ShowImageDetail(script);
        }
    }

}
