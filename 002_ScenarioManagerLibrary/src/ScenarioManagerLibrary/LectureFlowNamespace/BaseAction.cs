using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Newtonsoft.Json;
using ScenarioManagerLibrary.AISettingsNamespace;
using ScenarioManagerLibrary.CommonNamespace;
using EditorAttribute = ScenarioManagerLibrary.CommonNamespace.EditorAttribute;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    /// <summary>
    /// Represents a base action
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class BaseAction
    {
        #region Fields
        /// <summary>
        /// Cached on the first Types access; assemblies loaded later are not picked up.
        /// </summary>
        private static Type[] types;
        #endregion Fields

        #region Methods

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public abstract BaseAction Clone();

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets the types.
        /// </summary>
        /// <value>
        /// The types.
        /// </value>
        public static Type[] Types
        {
            get
            {
                if (types == null)
                {
                    // Scans every loaded assembly; an assembly whose types cannot all be loaded
                    // makes GetTypes throw here.
                    types = AppDomain.CurrentDomain.GetAssemblies()
                        .SelectMany(lAssembly => lAssembly.GetTypes())
                        .Where(
                            a =>
                                typeof(BaseAction).IsAssignableFrom(a)
                                && a != typeof(BaseAction)
                                && a != typeof(StudentAction)
                                && a != typeof(TeacherAction))
                        .Select(a => a)
                        .ToArray();
                }
                return types;
            }
        }

        /// <summary>
        /// Gets or sets the unique Id of the action.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [JsonIgnore]
        [XmlAttribute]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets the short id.
        /// </summary>
        /// <value>
        /// The short id.
        /// </value>
        [Editor]
        [XmlIgnore]
        public string ShortId
        {
            // The first eight hex digits of the Guid; shorter ids can collide where full Ids would
            // not.
            get { return Id.ToString().Substring(0, 8); }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the actor Id.
        /// </summary>
        /// <value>
        /// The actor Id.
        /// </value>
        [Editor]
        [XmlElement]
        public int ActorId { get; set; }

        /// <summary>
        /// Gets or sets the target Id.
        /// </summary>
        /// <value>
        /// The target Id.
        /// </value>
        [Editor]
        [XmlElement]
        public int TargetId { get; set; }

        public bool ShouldSerializeTargetId()
        {
            // Zero is treated as having no target, so a target id of 0 is never written.
            return TargetId != 0;
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        [Editor]
        public string Text { get; set; }

        public bool ShouldSerializeText()
        {
            return !string.IsNullOrEmpty(Text);
        }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>
        /// The duration.
        /// </value>
        [Editor]
        [XmlElement]
        public float Duration { get; set; }

        public bool ShouldSerializeDuration()
        {
            // Zero duration is left out of the XML and reads back as the default 0.
            return Duration != 0.0f;
        }

        /// <summary>
        /// Gets or sets the severity level.
        /// </summary>
        /// <value>
        /// The severity level.
        /// </value>
        [XmlElement]
        public SeverityLevel SeverityLevel { get; set; }

        public bool ShouldSerializeSeverityLevel()
        {
            // VeryLow is omitted and comes back as VeryLow only if it is the enum's default value.
            return this.SeverityLevel != SeverityLevel.VeryLow;
        }

        /// <summary>
        /// Gets or sets the name of the readable type.
        /// </summary>
        /// <value>
        /// The name of the readable type.
        /// </value>
        [XmlIgnore]
        public string ReadableTypeName
        {
            get { return Common.Util.SplitCamelCase(GetType().Name); }
            // The empty setter lets serializers and property grids handle the property; assigned
            // values are dropped.
            set { }
        }

        /// <summary>
        /// Gets the type by actor.
        /// </summary>
        /// <value>
        /// The type by actor.
        /// </value>
        public string TypeByActor
        {
            get { return this is TeacherAction ? "teacher" : "student"; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is misbehaviour.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is misbehaviour; otherwise, <c>false</c>.
        /// </value>
        public bool IsMisbehaviour { get; set; }

        /// <summary>
        /// Gets or sets the available placements.
        /// </summary>
        /// <value>
        /// The available placements.
        /// </value>
        [XmlIgnore]
        public Placement[] AvailablePlacements { get; protected set; }

        /// <summary>
        /// Gets the string id.
        /// </summary>
        /// <value>
        /// The string id.
        /// </value>
        public StringId StringId
        {
            get
            {
				try
				{
					// The type name must match a StringId member exactly, or the generic Actions
					// id is used.
					return (StringId)Enum.Parse(typeof(StringId), GetType().Name);
				}
				catch
				{
					return StringId.Actions;
				}
               
            }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// initializes a new instance of the <see cref="BaseAction" /> class.
        /// </summary>
        protected BaseAction()
        {
            // Subclasses override this default name in their own constructors, which run after
            // this one.
            Name = "ExecutableAction";
            Id = Guid.NewGuid();
            Text = string.Empty;
            // One slot that starts as the default Placement value; subclasses may replace the
            // array.
            AvailablePlacements = new Placement[1];
        }

        /// <summary>
        /// initializes a new instance of the <see cref="BaseAction" /> class.
        /// </summary>
        /// <param name="other">The other.</param>
        protected BaseAction(BaseAction other)
        {
            Id = other.Id;
            Name = other.Name;
            ActorId = other.ActorId;
            TargetId = other.TargetId;
            Text = other.Text;
            Duration = other.Duration;
            SeverityLevel = other.SeverityLevel;
            IsMisbehaviour = other.IsMisbehaviour;
            // The array is shared, not copied, so a clone and its source see the same placements.
            AvailablePlacements = other.AvailablePlacements;
        }
        #endregion Constructors

        /// <summary>
        /// Determines whether the specified arg is equal.
        /// </summary>
        /// <param name="arg">The argument.</param>
        /// <returns></returns>
        public virtual bool IsEqual(BaseAction arg)
        {
            // Id, Text and Duration are not compared, so two separate actions of one type with the
            // same actor and target count as equal.
            return arg.GetType() == GetType()
                && arg.ActorId == ActorId
                && arg.TargetId == TargetId;
        }

        /// <summary>
        /// Returns a shallow copy of the object. Used to show a clone of the object as is and still edit the original.
        /// </summary>
        /// <returns></returns>
        public BaseAction ShallowCopy() {return (BaseAction) this.MemberwiseClone();}
    }
}
