/*
 * Builds one collapsible entry in the scenario setup method list: a header with a localized title
 * and icon, plus an options holder filled with draggable parameter buttons. Init(FlowEntryLesson)
 * fills the holder with every reward-settings action of the lesson's exact runtime type.
 * Init(Type, Type) instead adds one image-backed button per resource name of the given resource
 * type. Select and Deselect keep the options holder's active state and the Animator's "Open" bool
 * in step. Image presses on parameter buttons are forwarded through MethodImagePressed. One of the
 * Init overloads must run before Select, Deselect or IsExpanded, because _animator is only
 * assigned inside Init.
 */
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.Common.AppResources;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.ScenarioSetup
{
    public class MethodButtonView : MonoBehaviour
    {
        public Transform OptionsHolder;

        public Image Icon;

        /// <summary>
        /// Raised with the parameter button whose image was pressed; only buttons built by
        /// ListLessonMethodImagesParameters that found a texture are wired to it.
        /// </summary>
        public event Action<MethodParameterButtonView> MethodImagePressed;
        private Animator _animator;
        private Text _titleText;

        public string Title { get; set; }

        public string Desc { get; set; }

        public FlowEntryLesson Lesson { get; set; }

        public Type Lecturetype { get; set; }

        /// <summary>
        /// Reads the Animator's "Open" bool rather than the holder's active state; the two only
        /// agree because Select and Deselect always set them together.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _animator.GetBool("Open");
            }
        }

        public void Select()
        {
            // Toggles only when there is a holder with at least one child, so a method with no
            // options never expands; pressing it while open collapses it.
            if (OptionsHolder && OptionsHolder.childCount > 0)
            {
                if (_animator.GetBool("Open"))
                {
                    Deselect();
                }
                else
                {
                    OptionsHolder.gameObject.SetActive(true);
                    _animator.SetBool("Open", true);
                }
            }
        }

        public void Deselect()
        {
            // Without a holder nothing happens, and the Animator bool is left as it was.
            if (OptionsHolder)
            {
                OptionsHolder.gameObject.SetActive(false);
                _animator.SetBool("Open", false);
            }
        }
        
        public void Init(FlowEntryLesson entryLesson)
        {
            Lesson = entryLesson;
            // Taken from the runtime type, so later comparisons match only this exact class and
            // not its base or sibling types.
            Lecturetype = entryLesson.BaseAction.GetType();

            Title = Localizer.Instance.GetString(entryLesson.BaseAction.StringId);
            Desc = entryLesson.BaseAction.Text;

            // The action must be a TeacherLecture, or the cast throws; its TimelineIcon is parsed
            // into a PrefabType and then used to load the sprite.
            Assets.Scripts.PrefabType icon = ((TeacherLecture)entryLesson.BaseAction).TimelineIcon.GetEnum<Assets.Scripts.PrefabType>();

            Icon.sprite = Assets.Scripts.KarmaResources.Load<Sprite>(icon);

            _animator = GetComponent<Animator>();
            _titleText = transform.Find("header/Title").GetComponent<Text>();

            _titleText.text = Title;

            List<BaseAction> actionsForLessonType = new List<BaseAction>();

            // Exact type equality, so actions of derived types are not grouped with this lesson.
            foreach (BaseAction action in InterLevelData.EditorGameState.Scenario.RewardingSettings.Actions)
            {
                if(action.GetType() == entryLesson.BaseAction.GetType())
                {
                    actionsForLessonType.Add(action);
                }
            }

            // That method destroys the holder's old children first, so calling Init again replaces
            // the options rather than adding more.
            ListLessonMethodContentParameters(actionsForLessonType, Lesson.BaseAction.GetType());
            transform.localScale = Vector3.one;

            // This overload always ends collapsed; the other overload leaves the open state
            // unchanged.
            Deselect();
        }

        public void Init(Type lectureType, Type resource)
        {
            // Takes the third dot-separated segment of the full type name and parses it as a
            // StringId; a name with fewer than three segments throws IndexOutOfRangeException.
            StringId title = lectureType.ToString().Split(new char[] { '.' })[2].GetEnum<StringId>();
            Title = Localizer.Instance.GetString(title);

            // Activator.CreateInstance needs a public parameterless constructor; the instance is
            // created only to read its TimelineIcon.
            Assets.Scripts.PrefabType icon = ((TeacherLecture)Activator.CreateInstance(lectureType)).TimelineIcon.GetEnum<Assets.Scripts.PrefabType>();

            Icon.sprite = Assets.Scripts.KarmaResources.Load<Sprite>(icon);
            _animator = GetComponent<Animator>();
            _titleText = transform.Find("header/Title").GetComponent<Text>();

            Lecturetype = lectureType;

            _titleText.text = Title;

            List<string> names = new List<string>();
            
            //Get all resource names for that specific resource type
            IEnumerable<Resource> resources = InterLevelData.EditorGameState.Scenario.ResourcesHolder.Resources.Values.Where(x => x.GetType() == resource).ToList();
            // Only resources whose runtime type equals resource exactly contribute, and their
            // names are appended in the order the dictionary yields its values.
            foreach (var res in resources)
            {
                IEnumerable<string> iteratorOfNames = res.GetResourceNames();
                names.AddRange(iteratorOfNames);
            }

            // Unlike the other overload, the holder is not cleared first, so buttons are appended
            // to any that already exist.
            ListLessonMethodImagesParameters(names, lectureType);
            transform.localScale = Vector3.one;
        }

        public void ListLessonMethodImagesParameters(List<string> imageNameList, Type lectureType)
        {
            foreach (var name in imageNameList)
            {
                GameObject methodParamatersObject = Instantiate(Assets.Scripts.KarmaResources.Load<GameObject>(Assets.Scripts.PrefabType.MethodDetailButton), OptionsHolder.transform);
                methodParamatersObject.AddComponent<DragHandler>();

                MethodParameterButtonView newBtnView = methodParamatersObject.GetComponent<MethodParameterButtonView>();

                // First throws when RewardingSettings holds no action of lectureType; the clone
                // gives each button its own action instead of sharing one.
                BaseAction action = InterLevelData.EditorGameState.Scenario.RewardingSettings.Actions.First(x => x.GetType() == lectureType).Clone();

                newBtnView.Init(new FlowEntryLesson(action));
                newBtnView.SetContentLesson(name.SplitCamelCase());
                newBtnView.SetImageParameter(lectureType, name);

                // The texture is looked up by the same resource name; when it is missing, the
                // button keeps its prefab background and its image press is never forwarded.
                Texture2D tempTexture = InterLevelData.UnityGameState.Load<Texture2D>(name);
                if (tempTexture != null)
                {
                    // The sprite spans the whole texture, with its pivot at the centre.
                    Rect rect = new Rect(0, 0, tempTexture.width, tempTexture.height);
                    Vector2 pivot = new Vector2(0.5f, 0.5f);
                    newBtnView.BackgroundImage.sprite = Sprite.Create(tempTexture, rect, pivot);

                    newBtnView.ImageButtonPressed += ParameterButtonViewImageButtonPressed;
                }
            }
        }

        public void ListLessonMethodContentParameters(List<BaseAction> actionsForLessonType, Type lessonType)
        {
            // Destroy takes effect at the end of the frame, so the old buttons still count in
            // OptionsHolder.childCount until then.
            foreach (Transform child in OptionsHolder.transform)
            {
                Destroy(child.gameObject);
            }

            foreach (BaseAction action in actionsForLessonType)
            {
                GameObject methodParamatersObject = Instantiate(Assets.Scripts.KarmaResources.Load<GameObject>(Assets.Scripts.PrefabType.MethodDetailButton), OptionsHolder.transform);
                // DragHandler lets the button be dragged, and LessonPlanView.OnDrop reads the
                // dragged object through DragHandler.ItemBeingDragged.
                methodParamatersObject.AddComponent<DragHandler>();

                MethodParameterButtonView view = methodParamatersObject.GetComponent<MethodParameterButtonView>();

                view.Init(new FlowEntryLesson(action));
                view.SetContentLesson(action.Text);

                // Clicking the button reapplies the view's own ContentText to it.
                methodParamatersObject.GetComponent<Button>().onClick.AddListener(() =>
                {
                    view.SetContentLesson(view.ContentText);
                });
            }
        }

        void ParameterButtonViewImageButtonPressed(MethodParameterButtonView script)
        {
            // The check avoids invoking the event when nothing is subscribed.
            if(MethodImagePressed != null)
            {
                MethodImagePressed(script);
            }
        }

        // Use this for initialization
        void Start()
        {
            // Runs once; it opens the list if it is collapsed and has options, or closes it if it
            // is already open.
            Select();
        }
    }
}
