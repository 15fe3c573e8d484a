using System.Collections.Generic;
using System.ComponentModel;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.AISettingsNamespace;

namespace ScenarioManagerLibrary.RewardingSettingsNamespace
{
    public class ActionEffect
    {
        /// <summary>
        /// Bounds are plain integers; nothing here checks that MinValue does not exceed MaxValue.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public int MinValue { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public int MaxValue { get; set; }

        public ActionEffect()
        {
        }
    }

    /// <summary>
    /// Represents the range condition for a reward
    /// </summary>    
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public struct RangeCondition
    {
        /// <summary>
        /// Gets or sets the minimum .
        /// </summary>
        /// <value>
        /// The minimum .
        /// </value>
        [System.Xml.Serialization.XmlAttribute]
        public float MinValue { get; set; }
        /// <summary>
        /// Gets or sets the maximum .
        /// </summary>
        /// <value>
        /// The maximum .
        /// </value>
        [System.Xml.Serialization.XmlAttribute]
        public float MaxValue { get; set; }

        /// <summary>
        /// Determines whether [is satisfied] [the specified value of the range condition].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public bool IsSatisfied(float value)
        {
            // Both ends are inclusive: with MinValue 0 and MaxValue 1, the values 0 and 1 both
            // satisfy the condition.
            return value <= MaxValue && value >= MinValue;
        }
    }

    /// <summary>
    /// Represents the model of the rewarding system
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RewardingSettings
    {
        /// <summary>
        /// Gets or sets the actions.
        /// </summary>
        /// <value>
        /// The actions.
        /// </value>
        public List<BaseAction> Actions { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RewardingSettings"/> class.
        /// </summary>
        public RewardingSettings()
        {
            Actions = new List<BaseAction>();
        }
    }

    /// <summary>
    /// Represents the effect value on students
    /// </summary>
    public class StudentActionEffect
    {
        /// <summary>
        /// Gets or sets the authoritarian style effect.
        /// </summary>
        /// <value>
        /// The authoritarian style effect.
        /// </value>
        [System.Xml.Serialization.XmlIgnore]
        public int AuthoritarianStyleEffect { get; set; }
        /// <summary>
        /// Gets or sets the control over class effect.
        /// </summary>
        /// <value>
        /// The control over class effect.
        /// </value>
        [System.Xml.Serialization.XmlIgnore]
        public int ControlOverClassEffect { get; set; }        
        /// <summary>
        /// Gets or sets the noise effect.
        /// </summary>
        /// <value>
        /// The noise effect.
        /// </value>
        [System.Xml.Serialization.XmlIgnore]
        public int NoiseEffect { get; set; }
        /// <summary>
        /// Gets or sets the energy effect.
        /// </summary>
        /// <value>
        /// The energy effect.
        /// </value>
        [System.Xml.Serialization.XmlIgnore]
        public int EnergyEffect { get; set; }
        /// <summary>
        /// Gets or sets the attention effect.
        /// </summary>
        /// <value>
        /// The attention effect.
        /// </value>
        [System.Xml.Serialization.XmlIgnore]
        public int AttentionEffect { get; set; }
        /// <summary>
        /// Gets or sets the disruptive talking effect.
        /// </summary>
        /// <value>
        /// The disruptive talking effect.
        /// </value>
        [System.Xml.Serialization.XmlIgnore]
        public int DisruptiveTalkingEffect { get; set; }
        /// <summary>
        /// Gets or sets the involvement effect.
        /// </summary>
        /// <value>
        /// The involvement effect.
        /// </value>
        [System.Xml.Serialization.XmlIgnore]
        public int InvolvementEffect { get; set; }
        /// <summary>
        /// Gets or sets the temper effect.
        /// </summary>
        /// <value>
        /// The temper effect.
        /// </value>
        [System.Xml.Serialization.XmlIgnore]
        public int TemperEffect { get; set; }
        /// <summary>
        /// Gets or sets the respect teacher effect.
        /// </summary>
        /// <value>
        /// The respect teacher effect.
        /// </value>
        [System.Xml.Serialization.XmlIgnore]
        public int RespectTeacherEffect { get; set; }
        /// <summary>
        /// Gets or sets the understand lesson effect.
        /// </summary>
        /// <value>
        /// The understand lesson effect.
        /// </value>
        [System.Xml.Serialization.XmlIgnore]
        public int UnderstandLessonEffect { get; set; }

        /// <summary>
        /// Gets or sets the CSV.
        /// </summary>
        /// <value>
        /// The CSV.
        /// </value>
        [System.Xml.Serialization.XmlAttribute]
        public string CSV
        {
            // The ten effects are written as one '#'-separated attribute instead of ten, which is
            // why each effect property carries XmlIgnore.
            get
            {
                var res = new System.Text.StringBuilder();
                // Field order here must match the parse order in the setter; e.g. Noise 1, Energy
                // -2 and the rest 0 give "1#-2#0#0#0#0#0#0#0#0".
                res.Append(NoiseEffect).Append('#');
                res.Append(EnergyEffect).Append('#');
                res.Append(AttentionEffect).Append('#');
                res.Append(DisruptiveTalkingEffect).Append('#');
                res.Append(InvolvementEffect).Append('#');
                res.Append(TemperEffect).Append('#');
                res.Append(RespectTeacherEffect).Append('#');
                res.Append(UnderstandLessonEffect).Append('#');
                res.Append(AuthoritarianStyleEffect).Append('#');
                res.Append(ControlOverClassEffect);

                return res.ToString();
            }
            set
            {
                // Needs at least ten parts or an IndexOutOfRangeException is thrown, and a
                // non-integer part throws FormatException; parts past the tenth are ignored.
                var vals = value.Split('#');
                NoiseEffect              = int.Parse(vals[0]);
                EnergyEffect             = int.Parse(vals[1]);
                AttentionEffect          = int.Parse(vals[2]);
                DisruptiveTalkingEffect  = int.Parse(vals[3]);
                InvolvementEffect        = int.Parse(vals[4]);
                TemperEffect             = int.Parse(vals[5]);
                RespectTeacherEffect     = int.Parse(vals[6]);
                UnderstandLessonEffect   = int.Parse(vals[7]);
                AuthoritarianStyleEffect = int.Parse(vals[8]);
                ControlOverClassEffect   = int.Parse(vals[9]);
            }
        }
    }
}
