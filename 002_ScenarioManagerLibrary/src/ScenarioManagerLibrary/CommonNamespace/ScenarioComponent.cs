using System.IO;
using System.Xml.Serialization;
using ScenarioManagerLibrary.Common;

namespace ScenarioManagerLibrary.CommonNamespace
{
    /// <summary>
    /// XML save and load of a scenario part. The action and trigger subclasses are passed to the
    /// serializer (Util.TypesToSerialize), so lists of BaseAction and KarmaTrigger keep their types.
    /// </summary>
    public abstract class ScenarioComponent<T>
    {
        /// <summary>
        /// The XML text; its declaration says utf-16, the encoding of a string.
        /// </summary>
        public string Serialize()
        {
            var serializer = new XmlSerializer(typeof(T), Util.TypesToSerialize);
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        public static T Deserialize(Stream stream)
        {
            return Deserialize<T>(stream);
        }

        public static T Deserialize(string xml)
        {
            return Deserialize<T>(xml);
        }

        public static TResult Deserialize<TResult>(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(TResult), Util.TypesToSerialize);
            return (TResult)serializer.Deserialize(stream);
        }

        public static TResult Deserialize<TResult>(string xml)
        {
            var serializer = new XmlSerializer(typeof(TResult), Util.TypesToSerialize);
            using (var reader = new StringReader(xml))
            {
                return (TResult)serializer.Deserialize(reader);
            }
        }
    }
}
