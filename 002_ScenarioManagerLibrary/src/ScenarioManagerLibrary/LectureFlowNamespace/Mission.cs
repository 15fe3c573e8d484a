/*
 * A mission record with its texts, the teacher actions it requires, the student actions it deals
 * with and a timeout, shaped for XmlSerializer. TpackList is kept out of the XML and is saved
 * through the comma-joined Tpacks string instead.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Mission
    {
        [XmlElement]
        public System.Guid Id { get; set; }
        [XmlElement]
        public string MissionText { get; set; }
        [XmlElement]
        public string SpeechText { get; set; }
        [XmlIgnore]
        public List<string> TpackList { get; set; }
        
        [XmlElement]
        public string Tpacks
        {
            // Null entries are dropped when joining, so ["a", null, "b"] gives "a,b".
            get { return string.Join(",", TpackList.Where(x => x != null).Select(x => x.ToString()).ToArray()); }

            set
            {
                TpackList = new List<string>();
                // Empty pieces are skipped, so "a,,b" or "a,b," both yield just a and b.
                foreach (var tpack in value.Split(',').Where(x => !string.IsNullOrEmpty(x)))
                {
                    TpackList.Add(tpack);
                }
            }
        }
        [XmlElement]
        public bool OrderedRequiredActions { get; set; }
        public List<TeacherAction> RequiredActions { get; set; }
        public List<StudentAction> ActionsToDeal { get; set; }
        [XmlAttribute]
        public float Timeout { get; set; }
        public bool SpeechStartPoint { get; set; }

        public Mission()
        {
            Id = System.Guid.NewGuid();
            OrderedRequiredActions = true;
            RequiredActions = new List<TeacherAction>();
            ActionsToDeal = new List<StudentAction>();
            Timeout = 42;
            SpeechStartPoint = true;
            // Going through the Tpacks setter leaves TpackList as a new empty list, which the
            // Tpacks getter relies on.
            Tpacks = "";
        }
    }
}
