/*
 * Builds one palette button for a lesson action. Init stores the entry and shows the smart board
 * and tablet markers from the action's image requirements. It also hooks the click so that it
 * writes the action text into the MobileEventView description and highlights this button among all
 * palette buttons. Select and the start of a drag fire the same click, so dragging an event also
 * selects it.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LessonPlanSlot = ScenarioManagerLibrary.LectureFlowNamespace.LessonPlanSlot;

namespace Assets.Scripts.UI.MobileUI
{
    public class MobileEventButton : MonoBehaviour, IBeginDragHandler
    {
        public Image Icon;
        public Text Title;
        public GameObject BoardEventGameObject;
        public GameObject TabletEventGameObject;
        public FlowEntryLesson EntryLesson;

        public Button Button;
        private Sprite HighlightSprite;

        private Sprite NormalSprite;

        public void Init(FlowEntryLesson entryLesson)
        {
            EntryLesson = entryLesson;
            Button = GetComponent<Button>();

            var teacherLecture = entryLesson.BaseAction as TeacherLecture;
            if (teacherLecture != null)
            {
                // The markers are only changed for TeacherLecture actions; for other actions both
                // keep the state the prefab gave them.
                var techType = GetTechType(teacherLecture.ImageRequirements);
                BoardEventGameObject.gameObject.SetActive(techType == Actions.TechType.SmartBoard ||
                                                          techType == Actions.TechType.Both);
                TabletEventGameObject.gameObject.SetActive(techType == Actions.TechType.Tablet ||
                                                           techType == Actions.TechType.Both);
            }

            // The view is looked up once here and captured by the listener, so if none exists at
            // Init time, clicks show nothing.
            var view = FindObjectOfType<MobileEventView>();
            Button.onClick.AddListener(() =>
            {
                if (view != null)
                {
                    view.SetDescription(EntryLesson.BaseAction.Text);
                    SetSprites(Button);
                }
            });

            // These are read before any click can happen, so NormalSprite is the prefab's resting
            // image and HighlightSprite is its highlighted state sprite.
            NormalSprite = Button.image.sprite;
            HighlightSprite = Button.spriteState.highlightedSprite;
        }

        /// <summary>
        /// An empty list gives None, and a list that is all "FileBrowserApp" gives SmartBoard. A
        /// list with none of them gives Tablet, and a mix, such as one "FileBrowserApp" and one
        /// other entry, gives Both.
        /// </summary>
        private static Actions.TechType GetTechType(List<LectureImageRequirement> requirements)
        {
            if (!requirements.Any())
            {
                return Actions.TechType.None;
            }

            if (requirements.All(x => x.TechType == "FileBrowserApp"))
            {
                return Actions.TechType.SmartBoard;
            }

            if (requirements.All(x => x.TechType != "FileBrowserApp"))
            {
                return Actions.TechType.Tablet;
            }

            return Actions.TechType.Both;
        }

        private void SetSprites(Button selectedButton)
        {
            // Every palette button gets this instance's sprites: the clicked one gets the
            // highlight and the rest get the normal one.
            var buttons = FindObjectsOfType<MobileEventButton>().ToList();
            foreach (var buttn in buttons)
            {
                var button = buttn.GetComponent<Button>();
                button.image.sprite = selectedButton == button
                    ? HighlightSprite
                    : NormalSprite;
            }
        }

        public void Select()
        {
            Button.onClick.Invoke();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            Button.onClick.Invoke();
        }
    }
}
