/*
 * A teacher visual that adds a model gender stored as an XML attribute. Each set calls Changed
 * with "ModelGender", even when the value is unchanged.
 */
using ScenarioManagerLibrary.Enums;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.VisualsNamespace
{
    public class TeacherVisual : Visual
    {
        private GenderType _ModelGender;


        [XmlAttribute]
        public GenderType ModelGender
        {
            get
            {
                return _ModelGender;
            }
            set
            {
                _ModelGender = value;
                Changed("ModelGender");
            }
        }
    }
}
