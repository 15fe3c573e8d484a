/*
 * Records a set of changes as one float per classroom parameter. Every non-zero assignment is also
 * logged in ChangesList as a name and amount pair, in the order the properties are set. Two
 * updates combine with +, which sums each field into a new object and so rebuilds the log from the
 * totals. IsEmpty reports whether every field is within 1e-05 of zero. ChangesList is skipped when
 * saving to XML, while the eight values are written as elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// Params update object
    /// </summary>
    public class ParamsUpdate
    {
        private float _attention;
        private float _distruptiveTalking;
        private float _involvement;
        private float _temper;
        private float _respectTeacher;
        private float _understandLesson;
        private float _noise;
        private float _energy;

        [XmlIgnore]
        public List<Tuple<string, float>> ChangesList { get; set; }

        public float Attention 
        {
            get { return _attention; }
            set 
            {
                // A zero value updates the field but adds no entry, so clearing a parameter does
                // not appear in the log.
                _attention = value;

                if (value != 0)
                {
                    ChangesList.Add(new Tuple<string,float>("Attention", value));
                }
            }
        }
        public float DistruptiveTalking
        {
            get { return _distruptiveTalking; }
            set
            {
                _distruptiveTalking = value;

                if (value != 0)
                {
                    // The entry is tagged "DisruptiveTalking", although the property is spelled
                    // DistruptiveTalking.
                    ChangesList.Add(new Tuple<string, float>("DisruptiveTalking", value));
                }
            }
        }
        public float Involvement
        {
            get { return _involvement; }
            set
            {
                _involvement = value;

                if (value != 0)
                {
                    ChangesList.Add(new Tuple<string, float>("Involvement", value));
                }
            }
        }
        public float Temper
        {
            get { return _temper; }
            set
            {
                _temper = value;

                if (value != 0)
                {
                    ChangesList.Add(new Tuple<string, float>("Temper", value));
                }
            }
        }
        public float RespectTeacher
        {
            get { return _respectTeacher; }
            set
            {
                _respectTeacher = value;

                if (value != 0)
                {
                    ChangesList.Add(new Tuple<string, float>("RespectTeacher", value));
                }
            }
        }
        public float UnderstandLesson
        {
            get { return _understandLesson; }
            set
            {
                _understandLesson = value;

                if (value != 0)
                {
                    ChangesList.Add(new Tuple<string, float>("UnderstandLesson", value));
                }
            }
        }
        public float Noise
        {
            get { return _noise; }
            set
            {
                _noise = value;

                if (value != 0)
                {
                    ChangesList.Add(new Tuple<string, float>("Noise", value));
                }
            }
        }
        public float Energy
        {
            get { return _energy; }
            set
            {
                _energy = value;

                if (value != 0)
                {
                    ChangesList.Add(new Tuple<string, float>("Energy", value));
                }
            }
        }
        public bool IsEmpty
        {
            get
            {
                // Each value's magnitude is tested against an upper bound of 1e-05.
                return System.Math.Abs(this.Attention) < 1e-05f && System.Math.Abs(this.DistruptiveTalking) < 1e-05f && System.Math.Abs(this.Involvement) < 1e-05f && System.Math.Abs(this.Temper) < 1e-05f && System.Math.Abs(this.RespectTeacher) < 1e-05f && System.Math.Abs(this.UnderstandLesson) < 1e-05f && System.Math.Abs(this.Noise) < 1e-05f && System.Math.Abs(this.Energy) < 1e-05f;
            }
        }

        public ParamsUpdate()
        {
            // The list must exist before any setter runs, because every setter appends to it.
            // Object initializers, such as the one in operator +, run after this constructor.
            ChangesList = new List<Tuple<string, float>>();
        }

        public static ParamsUpdate operator +(ParamsUpdate a, ParamsUpdate b)
        {
            // Sums are formed before the setters log them, so values that cancel out add nothing.
            // For example, a.Attention 2 plus b.Attention -2 stores 0 with no Attention entry. The
            // new list's order follows this initializer, not the operands' lists.
            return new ParamsUpdate()
            {
                Attention = a.Attention + b.Attention,
                DistruptiveTalking = a.DistruptiveTalking + b.DistruptiveTalking,
                Involvement = a.Involvement + b.Involvement,
                Temper = a._temper + b._temper,
                RespectTeacher = a.RespectTeacher + b.RespectTeacher,
                UnderstandLesson = a.UnderstandLesson + b.UnderstandLesson,
                Noise = a.Noise + b.Noise,
                Energy = a.Energy + b.Energy
            };
        }
    }
}
