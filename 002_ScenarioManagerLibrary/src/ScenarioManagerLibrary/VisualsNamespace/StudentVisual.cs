/*
 * A student visual that adds an icon name and a model gender. Each set of ModelGender calls
 * Changed with "ModelGender", while setting IconName raises nothing.
 */
using ScenarioManagerLibrary.Enums;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.VisualsNamespace
{
    public class StudentVisual : Visual
    {
        private GenderType _modelGender;

        [XmlAttribute]
        public string IconName {get;set;}

        [XmlAttribute]
        public GenderType ModelGender
        {
            get
            {
                return _modelGender;
            }
            set
            {
                _modelGender = value;
                Changed("ModelGender");
            }
        }
    }
}
