using System.Xml.Serialization;
using System.ComponentModel;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// Serialization class for Param and StudentsParam elements of StudentXX.xml file
    /// Provide functionality for simple param comparison 
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Param
    {
        private float _prevValue;
        protected float _value;

        [XmlAttribute]
        public LocalizationNamespace.StringId Name { get; set; }
        [XmlAttribute]
        public ParamType Type { get; set; }
        [XmlAttribute]
        public ParamStatusType Status { get; set; }

        [XmlAttribute]
        public float PrevValue
        {
            get { return _prevValue; }
            set { _prevValue = value; }
        }

        /// <summary>
        /// Saved as the "Value" attribute through SavedValue, so that loading does not overwrite the
        /// loaded PrevValue and Status.
        /// </summary>
        [XmlIgnore]
        public virtual float Value
        {
            get { return _value; }
            set 
            {
                // Clamps to the range 0 to 100. For example, 130 is stored as 100 and -5 as 0.
                if (value < 0)
                    value = 0;

                if (value > 100)
                    value = 100;

                // Status is worked out from the new value and the stored value, before
                // either one is overwritten below.
                if (value > _value)
                {
                    Status = ParamStatusType.UpChange;
                }
                else if (_value > value)
                {
                    Status = ParamStatusType.DownChange;
                }
                else
                {
                    Status = ParamStatusType.NotChange;
                }

                // The old value moves into PrevValue before the new value is stored.
                _prevValue = _value;
                _value = value; 
            }
        }

        /// <summary>
        /// The value as it is saved and loaded, stored without changing PrevValue or Status.
        /// </summary>
        [XmlAttribute("Value")]
        public float SavedValue
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Signed value for uses: Noise (smaller better), DisruptiveTalking (smaller better), Temper (smaller better)
        /// </summary>
        public float SignedValue
        {
            get
            {
                // For Negative types a higher value is worse, so the sign is flipped. For example,
                // Noise 30 gives -30.
                if (this.Type == ParamType.Negative)
                {
                    return _value * -1;
                }
                else
                {
                    return _value;
                }
            }
        }

        public Param()
        {
        }

        public Param(LocalizationNamespace.StringId name, ParamType type)
        {
            Name = name;
            Type = type;
        }
    }
}
