/*
 * Represents a person in the scenario as a BaseModel that holds an Inventory.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using ScenarioManagerLibrary.AISettingsNamespace;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// Human.xml file serialization class
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Human : BaseModel
    {
        public Inventory Inventory { get; set; }

        public Human()
            :base()
        {
            // Inventory is created here, so it is never null on a newly constructed Human.
            Inventory = new Inventory();
        }
    }
}
