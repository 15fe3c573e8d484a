/*
 * Pairs a list of triggers either with a list of actions or with one Mission, and gives each pair
 * its own Guid and a display name. The int constructor builds the name from a count, as
 * LectureFlow does with its list size. The parameterless constructor leaves Name null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TriggerActionsTuple
    {
        [XmlAttribute]
        public System.Guid Id { get; set; }
        [XmlAttribute]
        public string Name { get; set; }
        public string Info { get; set; }
        public List<KarmaTrigger> Triggers { get; set; }
        public List<BaseAction> Actions { get; set; }

        public TriggerActionsTuple(int count)
        {
            Name = "Action " + count;
            Id = System.Guid.NewGuid();
            Triggers = new List<KarmaTrigger>();
            Actions = new List<BaseAction>();
        }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor; when a pair is loaded, the saved Id
        /// attribute replaces the Guid made here.
        /// </summary>
        public TriggerActionsTuple()
        {
            Id = System.Guid.NewGuid();
            Triggers = new List<KarmaTrigger>();
            Actions = new List<BaseAction>();
        }
    }

    public class TriggerMissionTuple
    {
        [XmlAttribute]
        public System.Guid Id { get; set; }
        [XmlAttribute]
        public string Name { get; set; }
        public string Info { get; set; }
        public List<KarmaTrigger> Triggers { get; set; }
        public Mission Mission { get; set; }

        public TriggerMissionTuple(int count)
        {
            Name = "Mission " + count;
            Id = System.Guid.NewGuid();
            Triggers = new List<KarmaTrigger>();
            // Each pair starts with its own new Mission, so Mission is not null right after
            // construction.
            Mission = new Mission();
        }

        public TriggerMissionTuple()
        {
            Id = System.Guid.NewGuid();
            Triggers = new List<KarmaTrigger>();
            Mission = new Mission();
        }
    }
}
