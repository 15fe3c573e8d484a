/*
 * Extends Param for a single student parameter whose value has three parts: Isolated and
 * Interaction, each clamped to 0–100, plus an unclamped DdaValue. Reading Value recomputes the
 * total through the base setter, and equality and cloning work on that total.
 */
using System;
using System.Linq;
using System.ComponentModel;
using ScenarioManagerLibrary.CommonNamespace;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// Serialization class for Param and StudentsParam elements of StudentXX.xml file
    /// Provide functionality for simple param comparison 
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StudentParam : Param
    {
        private float _isolated;
        private float _interaction;

        [XmlAttribute]
        public float Isolated
        {
            get { return _isolated; }
            set { _isolated = Math.Max(0, Math.Min(100, value)); }
        }

        [XmlAttribute]
        public float Interaction
        {
            get { return _interaction; }
            set { _interaction = Math.Max(0, Math.Min(100, value)); }
        }

        [XmlAttribute]
        public float DdaValue
        { get; set; }

        #region Overrides

        [XmlIgnore]
        public override float Value
        {
            get
            {
                // Every read pushes the sum into the base setter, which clamps it to 0–100 and
                // rewrites PrevValue and Status. For example, Isolated 40, Interaction 50 and
                // DdaValue 20 give 100, and a second read with nothing changed sets Status to
                // NotChange.
                base.Value = Isolated + Interaction + DdaValue;

                return _value;
            }
            set
            {
                // Writing Value sets only Isolated and leaves Interaction and DdaValue as they
                // were.
                Isolated = value;
            }
        }

        #endregion

        #region Constructors

        public StudentParam()
        {
        }

        public StudentParam(LocalizationNamespace.StringId name, ParamType type)
            : base(name, type)
        {
        }

        #endregion

        #region Operators

        public static bool operator ==(StudentParam a, StudentParam b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // The comparison reads Value on both sides, so it also updates their PrevValue and
            // Status.
            return a.Value == b.Value;
        }

        public static bool operator !=(StudentParam a, StudentParam b)
        {
            return !(a == b);
        }

        #endregion

        #region Methods

        public StudentParam Clone()
        {
            // MemberwiseClone copies every field, including the inherited value, previous value
            // and status.
            return (StudentParam)this.MemberwiseClone();
        }

        #endregion
    }
}
