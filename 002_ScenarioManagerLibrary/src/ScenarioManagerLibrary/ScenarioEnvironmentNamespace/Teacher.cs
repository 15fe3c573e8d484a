using System;
using System.Xml.Serialization;
using ScenarioManagerLibrary.AISettingsNamespace;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary.VisualsNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// Represents a teacher taking the lesson in the classroom
    /// </summary>
    [Serializable]
    public class Teacher : Human
    {
        #region Fields
        /// <summary>
        /// Like Student, fields raise change notifications only when set through the properties.
        /// </summary>
        private string _name;
        private string _surname;
        private string _visualName;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [System.Xml.Serialization.XmlAttribute]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                Changed("Name");
                Changed("FullName");
            }
        }

        /// <summary>
        /// Gets or sets the surname.
        /// </summary>
        /// <value>
        /// The surname.
        /// </value>
        [System.Xml.Serialization.XmlAttribute]
        public string SurName
        {
            get { return _surname; }
            set
            {
                _surname = value;
                Changed("SurName");
                Changed("FullName");
            }
        }
        /// <summary>
        /// Computed from Name and SurName and never stored; both setters raise FullName so bound
        /// views refresh.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string FullName
        {
            get { return $"{Name} {SurName}"; }
        }

        /// <summary>
        /// Gets or sets the name of the visual.
        /// </summary>
        /// <value>
        /// The name of the visual.
        /// </value>
        [System.Xml.Serialization.XmlAttribute]
        public string VisualName
        {
            get { return _visualName; }
            set
            {
                _visualName = value;
                Changed("VisualName");
            }
        }

        /// <summary>
        /// Gets or sets the teacher parameters.
        /// </summary>
        /// <value>
        /// The teacher parameters.
        /// </value>
        public TeacherParams TeacherParams { get; set; }

        /// <summary>
        /// Gets or sets the teacher start point.
        /// </summary>
        /// <value>
        /// The teacher start point.
        /// </value>
        public TeacherStartPoint TeacherStartPoint { get; set; }

        /// <summary>
        /// Gets or sets the visual.
        /// </summary>
        /// <value>
        /// The visual.
        /// </value>
        [System.Xml.Serialization.XmlIgnore]
        public TeacherVisual Visual { get; set; }

        /// <summary>
        /// Gets the gender.
        /// </summary>
        /// <value>
        /// The gender.
        /// </value>
        [System.Xml.Serialization.XmlIgnore]
        public GenderType Gender
        {
            // Throws when no Visual is attached, unlike Student.Gender, which has a stored
            // fallback.
            get { return Visual.ModelGender; }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Teacher"/> class.
        /// </summary>
        public Teacher()
        {
            // TeacherParams is never null after construction; TeacherStartPoint and Visual stay
            // null until assigned.
            this.TeacherParams = new TeacherParams();
        }
        #endregion Constructors
    }

    /// <summary>
    /// Position and rotation are kept as separate floats so XML can serialize them without an
    /// engine vector type.
    /// </summary>
    public class TeacherStartPoint
    {
        /// <summary>
        /// Gets or sets the X coordinare of the position
        /// </summary>
        /// <value>
        /// The position X.
        /// </value>
        public float PosX { get; set; }

        /// <summary>
        /// Gets or sets the Y coordinare of the position
        /// </summary>
        /// <value>
        /// The position Y.
        /// </value>
        public float PosY { get; set; }

        /// <summary>
        /// Gets or sets the Z cooordinate of the position
        /// </summary>
        /// <value>
        /// The position Z.
        /// </value>
        public float PosZ { get; set; }

        /// <summary>
        /// Gets or sets the X coordinate of the rotation
        /// </summary>
        /// <value>
        /// The rot X.
        /// </value>
        public float RotX { get; set; }

        /// <summary>
        /// Gets or sets the Y coordinate of the rotation
        /// </summary>
        /// <value>
        /// The rot Y.
        /// </value>
        public float RotY { get; set; }

        /// <summary>
        /// Gets or sets the Z coordinate of the rotation
        /// </summary>
        /// <value>
        /// The rot Z.
        /// </value>
        public float RotZ { get; set; }
    }
}
