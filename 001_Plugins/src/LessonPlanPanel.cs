/*
 * Drives the lesson-plan panel. Each time it is enabled, it rebuilds one button per available
 * lesson method and wires each button to show the matching rewarding actions in the event view. It
 * also snapshots the scenario's lecture flow as serialized text. Discard restores that snapshot
 * and leaves the panel, while Confirm leaves it keeping the edits. Snapshot and restore both run
 * as coroutines that show the loader across one frame. The audio source and clips are static, so
 * PlayButtonClick uses the source of the most recently awakened panel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.UI.ScenarioSetup;
using Plugins.Scripts.UI.Mobile;
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using UnityEngine.UI;

public class LessonPlanPanel : MonoBehaviour
{
    public MobileEventView EventContentView;

    public MobileLessonFlowView LessonFlowView;

    public List<FlowEntryLesson> FlowEntryList = new List<FlowEntryLesson>();

    public Transform LessonMethodContent;

    [Header("Buttons")]
    public Button ConfirmButton;
    public Button DiscardButton;
    /// <summary>
    /// Flow serialized by SaveInitialState on enable, which Discard deserializes back. It stays
    /// null until that coroutine has passed its first frame.
    /// </summary>
    private string _serializedFlow = null;
    private Button _firstMethodButton;

    /// <summary>
    /// Static, so PlayButtonClick works without an instance. Each Awake replaces it with a source
    /// added to that panel's object.
    /// </summary>
    private static AudioSource _audioSource;

    private readonly List<TriggerActionsTuple> _actionsTuples = new List<TriggerActionsTuple>();

    private static readonly AudioClip[] Clips = new AudioClip[2];

    private void Awake ()
    {
        ConfirmButton.onClick.AddListener(() =>
        {
            MenuNavigator.Proceed(true, MenuType.None);
        });   
        DiscardButton.onClick.AddListener(() =>
        {
            StartCoroutine(Discard());
        });

        InitializeSoundComponent();
    }

    /// <summary>
    /// Populates the internal clip array.
    /// </summary>
    private void InitializeSoundComponent()
    {
        _audioSource = gameObject.AddComponent<AudioSource>();

        // Index 0 is the clip chosen for a click in PlayButtonClick, and index 1 is the clip
        // chosen otherwise.
        Clips[0] = Resources.Load<AudioClip>("Audio/butonses1");
        Clips[1] = Resources.Load<AudioClip>("Audio/butonses2");
    }

    private void OnEnable()
    {
        // Buttons are rebuilt before the flow view is initialised, and the snapshot is taken a
        // frame later, so Discard returns to the state at enable time.
        GetAllTeachingMethods();
        LessonFlowView.Init();
        StartCoroutine(SaveInitialState());
    }
    private void OnDisable()
    {
        // Cleared so the next rebuild picks its own first button instead of keeping one destroyed
        // along with the old content.
        _firstMethodButton = null;
        MenuNavigator.SetLoaderState(false);
    }
    /// <summary>
    /// Matches by action name, not by reference, returning the first index whose name equals the
    /// lesson's, or -1 when none does.
    /// </summary>
    public int GetFlowListIndex(FlowEntryLesson lesson)
    {

        for (int i = 0; i < FlowEntryList.Count; i++)
        {
            if (FlowEntryList[i].BaseAction.Name == lesson.BaseAction.Name)
            {
                return i;
            }
        }
        return -1;
    }
    public void GetAllTeachingMethods()
    {
        FlowEntryList.Clear();

        // Destroy old content
        foreach (Transform child in LessonMethodContent.transform)
        {
            // Destroy takes effect at the end of the frame, so the old children still exist while
            // the new ones are added.
            Destroy(child.gameObject);
        }
        foreach (Transform child in EventContentView.transform)
        {
            Destroy(child.gameObject);
        }

        // Add all method actions
        foreach (var lessonType in InterLevelData.EditorGameState.Scenario.LecturePlan.AvailableLessons)
        {
            // Wraps the first rewarding action of exactly each available lesson type. First throws
            // if the rewarding settings lack such an action.
            FlowEntryList.Add(new FlowEntryLesson(InterLevelData.EditorGameState.Scenario.RewardingSettings.Actions.First(x =>x.GetType() == lessonType)));
        }

        EventContentView.DescriptionText.text = string.Empty;

        FlowEntryList.ForEach(method =>
        {
            var instantiatedMethod = Instantiate<GameObject>(KarmaResources.Load<GameObject>(Assets.Scripts.PrefabType.MobileTeachingMethodButton), LessonMethodContent.transform);
            MobileTeachingMethodButton methodBtnInstantiated = instantiatedMethod.GetComponent<MobileTeachingMethodButton>();
            // Only the first button created is kept, so SetInitialState can select it.
            if(_firstMethodButton== null)
            {
                _firstMethodButton = methodBtnInstantiated.GetComponent<Button>();
            }
            methodBtnInstantiated.Init(method);
            var currentEntry = method;
            instantiatedMethod.GetComponent<Button>().onClick.AddListener(() =>
            {
                // On click, collects every rewarding action of the same runtime type as this entry
                // and shows them all in the event view.
                List<BaseAction> l = new List<BaseAction>();
                foreach (var item in InterLevelData.EditorGameState.Scenario.RewardingSettings.Actions)
                {
                    if (item.GetType() == currentEntry.BaseAction.GetType())
                    {
                        l.Add(item);
                    }
                }
                EventContentView.UpdateEvents(l);
            });
        });
        // Skipped while a tutorial is active, so nothing is preselected then.
        if(InterLevelData.ActiveTutorial == null)
        {
            SetInitialState();
        }
    }
    private void SetInitialState()
    {
        
        if (_firstMethodButton != null)
        {
            // Simulates a click on the first method to fill the event view, then clicks the first
            // event button found under it, if there is one.
            _firstMethodButton.onClick.Invoke();
            var eventView = EventContentView.GetComponentInChildren<MobileEventView>();
            if(eventView != null && eventView.EventButtons.Any())
            {
                eventView.EventButtons.First().onClick.Invoke();
            }
        }
    }


    /// <summary>
    /// Requires some panel to have run Awake first, since the source and clips are set up there.
    /// </summary>
    public static void PlayButtonClick(bool isClick = true)
    {
        _audioSource.clip = isClick ? Clips[0] : Clips[1];
        _audioSource.Play();
    }

    private IEnumerator Discard()
    {
        MenuNavigator.SetLoaderState(true);
        
        // Waits one frame so the loader is displayed before the deserialization work.
        yield return null;
        // Replaces the scenario's flow with a new object built from the snapshot taken on enable.
        InterLevelData.EditorGameState.Scenario.Flow = ScenarioComponent<LectureFlow>.Deserialize<LectureFlow>(_serializedFlow);
        MenuNavigator.Proceed(true, MenuType.None);

        MenuNavigator.SetLoaderState(false);
    }

    private IEnumerator SaveInitialState()
    {
        MenuNavigator.SetLoaderState(true);
        yield return null;

        // The cast gives access to Serialize, whose output Discard later reads.
        _serializedFlow = ((ScenarioComponent<LectureFlow>) InterLevelData.EditorGameState.Scenario.Flow).Serialize();

        MenuNavigator.SetLoaderState(false);
    }
}
