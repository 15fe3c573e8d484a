/*
 * Fills a lesson plan overview sheet from the scenario and the given texts, and hides the Ok and
 * Exit buttons while it is shown. ShowOverview activates the panel and writes the teacher name,
 * date, scenario name and the four text fields. Then, for each slot in lecturesSlotted, it lists
 * every action's localized name with its scaled duration in the matching segment. Each segment
 * gets a start and end time that continue from the previous slot. HideOverview restores the
 * buttons and hides the panel.
 */
using Assets.Scripts;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class LessonPlanOverviewView : MonoBehaviour
{
    [SerializeField] private Text teacherNameText;
    [SerializeField] private Text dateText;
    [SerializeField] private Text topicText;
    [SerializeField] private Text uniteAdiText;
    [SerializeField] private Text standardsText;
    [SerializeField] private Text lessonPlanActivitiesText;
    [SerializeField] private Text gainsText;
    [SerializeField] private Text materialsText;

    /// <summary>
    /// Indexed in parallel with lecturesSlotted, so there must be at least as many segments as
    /// slots; extra segments keep their previous text.
    /// </summary>
    [SerializeField] private Segment[] segments;

    public Button _okButton;

    public Button _exitButton;

    /// <summary>
    /// Serializable so the segments array can be filled in the inspector.
    /// </summary>
    [System.Serializable]
    public class Segment
    {
        public LessonPlanSlot slot;
        public Text durationText;
        public Text titleText;
        public Text contentsText;
    }

    public void Awake()
    {

    }

    public void ShowOverview(string standards, string lessonPlanActivities, string gains, string materials, BaseAction[][] lecturesSlotted)
    {
        gameObject.SetActive(true);
        this.teacherNameText.text = KarmaUtils.GetUserFullName();
        this.dateText.text = KarmaUtils.GetDate();
        // Both the topic and the unit field show the scenario's readable name.
        this.topicText.text = InterLevelData.EditorGameState.Scenario.ReadableName;
        this.uniteAdiText.text = InterLevelData.EditorGameState.Scenario.ReadableName;
        this.standardsText.text = standards;
        this.lessonPlanActivitiesText.text = lessonPlanActivities;
        this.gainsText.text = gains;
        this.materialsText.text = materials;

        // Running start time for the next slot, in the same scaled units as slotDuration.
        var currentTotalTime = 0f;

        for (var i = 0; i < lecturesSlotted.Length; i++)
        {
            var lecturesInSlot = lecturesSlotted[i];
            var slotDuration = 0f;

            var contents = string.Empty;

            //Calculate slot duration and populate segment's contents
            for (var j = 0; j < lecturesInSlot.Length; j++)
            {
                // Each duration is divided by 6 for display; for example, actions of 30 and 60
                // give a slot of 5 + 10 = 15, so a slot starting at 15 shows 15 to 30.
                slotDuration += (lecturesInSlot[j].Duration / 6f);

                // Each action adds one line ending in a newline.
                contents += Localizer.Instance.GetString(lecturesInSlot[j].StringId) + " - " + Localizer.Instance.GetString(StringId.LessonPlanOverview_Segment_Time, lecturesInSlot[j].Duration / 6f) + "\n";
            }

            //Assign contents to segment
            this.segments[i].contentsText.text = contents;

            //Assign duration start and end time to segment
            this.segments[i].durationText.text = Localizer.Instance.GetString(StringId.LessonPlanOverview_Slot_Time, currentTotalTime, currentTotalTime + slotDuration);

            //Update total time 
            currentTotalTime += slotDuration;
        }

        // The buttons stay hidden while the overview is visible; HideOverview turns them back on.
        this._okButton.gameObject.SetActive(false);
        this._exitButton.gameObject.SetActive(false);
    }

    public void HideOverview()
    {
        this._okButton.gameObject.SetActive(true);
        this._exitButton.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public struct SegmentInput
    {
        public readonly float startTime;
        public readonly float endTime;
        public readonly BaseAction lecture;

        public SegmentInput(float startTime, float endTime, BaseAction lecture)
        {
            this.startTime = startTime;
            this.endTime = endTime;
            this.lecture = lecture;
        }
    }
}
