/*
 * Groups the eight parameters of one student, each a StudentParam created with its localized name
 * and sign. Two sets are equal when every matching pair has the same computed Value, and Clone
 * builds an independent copy of all eight. Because StudentParam equality reads Value, comparing
 * two sets also refreshes PrevValue and Status on the parameters it reads.
 */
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
    public class StudentParams
    {
        public StudentParam Noise { get; set; }
        public StudentParam Energy { get; set; }
        public StudentParam Attention { get; set; }
        public StudentParam DisruptiveTalking { get; set; }
        public StudentParam Involvement { get; set; }
        public StudentParam Temper { get; set; }
        public StudentParam RespectTeacher { get; set; }
        public StudentParam UnderstandLesson { get; set; }

        #region Constructors

        public StudentParams()
        {
            // Noise, DisruptiveTalking and Temper are Negative, so their SignedValue is negated;
            // the other five are Positive.
            Noise = new StudentParam(LocalizationNamespace.StringId.Noise, ParamType.Negative);
            Energy = new StudentParam(LocalizationNamespace.StringId.Energy, ParamType.Positive);
            Attention = new StudentParam(LocalizationNamespace.StringId.Attention, ParamType.Positive);
            DisruptiveTalking = new StudentParam(LocalizationNamespace.StringId.DisruptiveTalking, ParamType.Negative);
            Involvement = new StudentParam(LocalizationNamespace.StringId.Involvement, ParamType.Positive);
            Temper = new StudentParam(LocalizationNamespace.StringId.Temper, ParamType.Negative);
            RespectTeacher = new StudentParam(LocalizationNamespace.StringId.RespectTeacher, ParamType.Positive);
            UnderstandLesson = new StudentParam(LocalizationNamespace.StringId.UnderstandLesson, ParamType.Positive);
        }

        #endregion

        #region Operators

        public static bool operator ==(StudentParams a, StudentParams b)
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

            // The && chain stops at the first differing pair, so the parameters after it are not
            // read and their Status stays as it was.
            return a.Noise == b.Noise && a.Energy == b.Energy && a.Attention == b.Attention &&
                a.DisruptiveTalking == b.DisruptiveTalking && a.Involvement == b.Involvement && a.Temper == b.Temper &&
                a.RespectTeacher == b.RespectTeacher && a.UnderstandLesson == b.UnderstandLesson;
        }

        public static bool operator !=(StudentParams a, StudentParams b)
        {
            return !(a == b);
        }

        #endregion

        #region Methods

        public StudentParams Clone()
        {
            // The eight parameters made by this constructor are replaced at once by clones. Every
            // source parameter must be non-null, or Clone throws NullReferenceException.
            StudentParams val = new StudentParams();

            // Each clone is a separate StudentParam, so later changes to the copy's values do not
            // reach this object.
            val.Noise = this.Noise.Clone();
            val.Energy = this.Energy.Clone();
            val.Attention = this.Attention.Clone();
            val.DisruptiveTalking = this.DisruptiveTalking.Clone();
            val.Involvement = this.Involvement.Clone();
            val.Temper = this.Temper.Clone();
            val.RespectTeacher = this.RespectTeacher.Clone();
            val.UnderstandLesson = this.UnderstandLesson.Clone();

            return val;
        }

        #endregion
    }
}
