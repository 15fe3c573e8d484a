/*
 * The base for the visual kinds here: a name and a prefab name, both XML attributes, on top of
 * BaseModel. Setting PrefabName calls the inherited Changed with "PrefabName", while setting Name
 * raises nothing.
 */
using ScenarioManagerLibrary.CommonNamespace;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.VisualsNamespace
{
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Visual : BaseModel
    {
        [XmlAttribute]
        public String Name { get; set; }

        private string _PrefabName;
        [XmlAttribute]
        public string PrefabName {
            get
            {
                return _PrefabName;
            }
            set
            {
                _PrefabName = value;
                Changed("PrefabName");
            }
        }
    }
}
