using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace ScenarioManagerLibrary.AISettingsNamespace.Reasoner
{
    /// <summary>
    /// The simple reasoner's data: the actions it knows, read from SimpleReasonerData.txt. Not
    /// written to the scenario XML.
    /// </summary>
    public class SimpleReasonerData : BaseReasonerData
    {
        [XmlIgnore]
        public List<SimpleReasonerDataObject> ActionList { get; set; }

        [XmlIgnore]
        public Dictionary<Type, SimpleReasonerDataObject> ActionDictionary { get; set; }

        public SimpleReasonerData()
        {
            ActionList = new List<SimpleReasonerDataObject>();
            ActionDictionary = new Dictionary<Type, SimpleReasonerDataObject>();
        }

        /// <summary>
        /// Replaces the actions with those of the file's text: one action a line,
        /// Name|BehaviorType|Owner|Enabled|CorrectDeals|Tpacks, where Name is the full type name
        /// of an action, Owner is s or t, Enabled is true or false, CorrectDeals is a comma list of
        /// TeacherActionFullTypeName=stars and Tpacks a comma list of TPACK codes (both may be
        /// empty). Blank lines and lines starting with # are skipped. An unknown action type
        /// throws.
        /// </summary>
        public void ReadConfFile(string text)
        {
            ActionList = new List<SimpleReasonerDataObject>();
            ActionDictionary = new Dictionary<Type, SimpleReasonerDataObject>();

            foreach (var rawLine in text.Split('\n'))
            {
                var line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;

                var fields = line.Split('|').Select(f => f.Trim()).ToArray();
                var name = fields[0];
                var type = typeof(BaseAction).Assembly.GetType(name, true);

                var item = new SimpleReasonerDataObject
                {
                    Action = type,
                    Name = name,
                    BehaviorType = fields[1],
                    Owner = fields[2][0],
                    Enabled = bool.Parse(fields[3]),
                    CorrectDealDictionary = fields[4].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(d => d.Split('='))
                        .ToDictionary(d => d[0].Trim(), d => int.Parse(d[1].Trim())),
                    TpackList = fields[5].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(t => t.Trim()).ToList()
                };

                ActionList.Add(item);
                ActionDictionary.Add(type, item);
            }
        }
    }
}
