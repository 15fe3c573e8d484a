/*
 * Reads and writes objects as XML files through XmlSerializer, adding ".xml" to the path it is
 * given. Load reads the file text and passes it to Deserialize, and Save passes the object to
 * Serialize and writes the result. Load and Save catch every exception, log it with
 * Debug.LogError, and return null or false. Serialize and Deserialize wrap any error in a generic
 * Exception and rethrow it, which the catch blocks in Load and Save then receive.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public class XmlDataProvider
    {
        public virtual T Load<T>(string path) where T : class
        {
            try
            {
                // Callers pass the path without an extension, so "Saves/game" becomes
                // "Saves/game.xml".
                path += ".xml";

                var xmlText = File.ReadAllText(path);
                // An empty file is logged and returns null without being deserialized.
                if (!string.IsNullOrEmpty(xmlText))
                {
                    return Deserialize<T>(xmlText);
                }
                Debug.LogError("Xml file null or empty");
                return null;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex);
                return null;
            }
        }

        public virtual bool Save<T>(T data, string path) where T : class
        {
            try
            {
                path += ".xml";

                string xmlText = Serialize(data);
                File.WriteAllText(path, xmlText);
                return true;
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex);
                return false;
            }
        }

        public string Serialize<T>(T value)
        {
            // A null value gives an empty string, so Save with null data writes an empty file, and
            // Load later reports that file as empty.
            if (value == null)
            {
                return string.Empty;
            }

            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                StringWriter textWriter = new StringWriter();

                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter))
                {
                    xmlSerializer.Serialize(xmlWriter, value);
                    return textWriter.ToString();
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occurred", e);
            }
        }

        public T Deserialize<T>(string s)
        {
            try
            {
                var xmlSerializer = new XmlSerializer(typeof(T));
                var textReader = new StringReader(s);

                using (XmlReader xmlReader = XmlReader.Create(textReader))
                {
                    return (T)xmlSerializer.Deserialize(xmlReader);
                }
            }
            catch (Exception e)
            {
                throw new Exception("An error occurred", e);
            }
        }
    }
}
