/*
 * Holds a classroom's saved setup: its name, the name of its visual, the list of students, and
 * paired lower and upper bounds for misbehaviour and for initial concentration, enjoyment and
 * knowledge. Name, VisualName and InitialState are written as XML attributes, the eight bounds as
 * child elements and Students as an array. Visual and CurrentState are skipped when saving.
 * ScenarioEnvironment.SetVisuals fills Visual afterwards from VisualName, and
 * ScenarioEnvironment.SetAiDefaults walks Students to assign personalities.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using ScenarioManagerLibrary.VisualsNamespace;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// Classroom xml file serialization class
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Classroom : BaseModel
    {
        private string _name;
        private string _visualName;
        private int _misbehaviourLimitLower;
        private int _misbehaviourLimitUpper;
        private int _initConcentrationLower;
        private int _initConcentrationUpper;
        private int _initEnjoymentUpper;
        private int _initEnjoymentLower;
        private int _initKnowledgeUpper;
        private int _initKnowledgeLower;
        #region Properties

        /// <summary>
        /// Each bound setter stores the value as given and then passes the property name to
        /// Changed. It does no clamping and does not check that a lower bound stays at or below its
        /// upper partner.
        /// </summary>
        public int MisbehaviourLimitLower
        {
            get { return _misbehaviourLimitLower; }
            set { _misbehaviourLimitLower = value; Changed("MisbehaviourLimitLower"); }
        }

        public int MisbehaviourLimitUpper
        {
            get { return _misbehaviourLimitUpper; }
            set { _misbehaviourLimitUpper = value; Changed("MisbehaviourLimitUpper"); }
        }

        public int InitConcentrationUpper
        {
            get { return _initConcentrationUpper; }
            set { _initConcentrationUpper = value; Changed("InitConcentrationUpper"); }
        }

        public int InitConcentrationLower
        {
            get { return _initConcentrationLower; }
            set { _initConcentrationLower = value; Changed("InitConcentrationLower"); }
        }

        public int InitEnjoymentUpper
        {
            get { return _initEnjoymentUpper; }
            set { _initEnjoymentUpper = value; Changed("InitEnjoymentUpper"); }
        }

        public int InitEnjoymentLower
        {
            get { return _initEnjoymentLower; }
            set { _initEnjoymentLower = value; Changed("InitEnjoymentLower"); }
        }

        public int InitKnowledgeUpper
        {
            get { return _initKnowledgeUpper; }
            set { _initKnowledgeUpper = value; Changed("InitKnowledgeUpper"); }
        }

        public int InitKnowledgeLower
        {
            get { return _initKnowledgeLower; }
            set { _initKnowledgeLower = value; Changed("InitKnowledgeLower"); }
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                Changed("Name");
            }
        }

        [XmlAttribute]
        public string VisualName
        {
            get
            {
                return _visualName;
            }
            set
            {
                _visualName = value;
                Changed("VisualName");
            }
        }

        [XmlIgnore]
        public ClassroomVisual Visual { get; set; }

        [XmlArray]
        [XmlArrayItem]
        public List<Student> Students { get; set; }

        /// <summary>
        /// InitialState is saved as an attribute. CurrentState is XmlIgnore, so it holds zero on
        /// every newly loaded Classroom.
        /// </summary>
        [XmlAttribute]
        public int InitialState { get; set; }

        [XmlIgnore]
        public int CurrentState { get; set; }

        #endregion

        public Classroom()
        {
            // The list is created here so Students is non-null on a new object, and the loops in
            // ScenarioEnvironment can iterate it without a null check.
            Students = new List<Student>();
        }

        public override string ToString()
        {
            return "Classroom";
        }
        
    }
    class List<T1, T2>
    {
    }
}
