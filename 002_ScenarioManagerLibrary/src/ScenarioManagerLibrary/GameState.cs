/*
 * Defines the XML game state. A GameState wraps a maximum game time, a teacher and a Scenario. The
 * Scenario carries the lecture plan, AI and rewarding settings, the flows and the named resources.
 * Runtime-only values (current game time, Type and the parsed lesson start time) are XmlIgnore'd,
 * so they are not written and fall back to constructor values after loading. StartLessonDateTime
 * is the stored text, and setting it also parses it into StartLessonTime.
 */
using ScenarioManagerLibrary.AISettingsNamespace;
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LecturePlanNamespace;
using ScenarioManagerLibrary.RewardingSettingsNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary
{
    [Serializable]
    public class GameState : ScenarioComponent<GameState>
    {
        [XmlElement]
        public int MaxGameTime { get; set; }

        [XmlIgnore]
        public int CurrentGameTime { get; set; }

        [XmlIgnore]
        public string Type { get; set; }

        [XmlElement]
        public Teacher Teacher { get; set; }

        [XmlElement]
        public Scenario Scenario { get; set; }

        public GameState()
        {
            CurrentGameTime = 0;
            Teacher = new Teacher();
            Scenario = new Scenario();
        }
    }

    /// <summary>
    /// Wraps the resource dictionary so it serializes as a single element. The constructor creates
    /// an empty dictionary, so adds and lookups work on a scenario whose XML lists no resources.
    /// </summary>
    public class ScenarioResources
    {
        [XmlElement]
        public SerializableDictionary<String, ScenarioManagerLibrary.Common.AppResources.Resource> Resources;

        public ScenarioResources()
        {
            Resources = new SerializableDictionary<string, ScenarioManagerLibrary.Common.AppResources.Resource>();
        }
    }

    [Serializable]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Scenario
    {
        [XmlAttribute]
        public String Name { get; set; }

        [XmlAttribute]
        public String ReadableName { get; set; }

        [XmlElement]
        public String Image { get; set; }

        [XmlElement]
        public String Description { get; set; }

        [XmlAttribute]
        public bool UiPausesTime { get; set; }

        [XmlAttribute]
        public bool EnableAi { get; set; }

        [XmlAttribute]
        public String Version { get; set; }

        [XmlAttribute]
        public bool TimelineDisabled { get; set; }
        
        [XmlAttribute]
        public bool Locked { get; set; }

        [XmlAttribute]
        public bool Multiplayer { get; set; }

        [XmlAttribute]
        public int EnvironmentId { get; set; }

        [XmlAttribute]
        public int ClassroomState { get; set; }

        [XmlElement]
        public AISettings AISettings { get; set; }

        [XmlElement]
        public LecturePlan LecturePlan { get; set; }

        [XmlElement]
        public RewardingSettings RewardingSettings { get; set; }

        [XmlElement]
        public LectureFlow Flow { get; set; }

        /// <summary>
        /// The constructor leaves this null, unlike Flow, so null means the scenario has no
        /// predefined flow. ScenarioManager's state check copies it into Flow when it is present.
        /// </summary>
        [XmlElement]
        public LectureFlow PredefinedFlow { get; set; }

        [XmlElement]
        public ScenarioResources ResourcesHolder { get; set; }

        [XmlIgnore]
        public DateTime StartLessonTime { get; set; }

        [XmlAttribute]
        public bool ScoreDisabled { get; set; }

        [XmlAttribute]
        public bool TpacksDisabled { get; set; }

        [XmlAttribute]
        public bool OnlySpectatorDeal { get; set; }

        /// <summary>
        /// Setting the text always stores it, but StartLessonTime changes only when
        /// DateTime.TryParse succeeds. Null or unparseable text leaves StartLessonTime at its
        /// previous value, which after construction is the default DateTime. Parsing follows the
        /// current culture's date formats.
        /// </summary>
        public string StartLessonDateTime {
            get
            {
                return _startLessonDateTime;
            }
            set
            {
                _startLessonDateTime = value;

                DateTime time;

                if (DateTime.TryParse(_startLessonDateTime, out time))
                    StartLessonTime = time;
                
            }
        }

        private string _startLessonDateTime;

        /// <summary>
        /// Image, Description, Name and PredefinedFlow are not set here and stay null until
        /// assigned. EnableAi starts true and Version starts at "1.0"; attributes present in loaded
        /// XML overwrite both.
        /// </summary>
        public Scenario()
        {
            AISettings = new AISettings();
            RewardingSettings = new RewardingSettings();
            Flow = new LectureFlow();
            StartLessonTime = new DateTime();
            LecturePlan = new LecturePlan();
            ResourcesHolder = new ScenarioResources();
            EnableAi = true;
            Version = "1.0";
        }
    }
}
