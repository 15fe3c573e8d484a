/*
 * Holds the record of one finished session (user, date, lecture result, classroom, level, scenario
 * name and saved video path) and rebuilds it from JSON text. Parse uses Newtonsoft with automatic
 * type-name handling, so `$type` markers in the text choose derived types. If deserialization
 * throws, Parse prints the exception to the console and returns null.
 */
using Newtonsoft.Json;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary
{
    [Serializable]
    public class EndGameReport
    {
        public String Username { get; set; }
        public String Date { get; set; }
        public LectureResult LectureResult { get; set; }
        public Classroom Classroom { get; set; }
        public int Level { get; set; }
        public String ScenarioName { get; set; }
        public String SavedVideoPath { get; set; }

        /// <summary>
        /// Creates an empty LectureResult and Classroom, so a new report never starts with those
        /// two members null.
        /// </summary>
        public EndGameReport()
        {
            LectureResult = new LectureResult();
            Classroom = new Classroom();
        }

        public static EndGameReport Parse(String s)
        {
            try
            {
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.TypeNameHandling = TypeNameHandling.Auto;
                settings.Formatting = Formatting.Indented;

                EndGameReport result = JsonConvert.DeserializeObject<EndGameReport>(s, settings);
                return result;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return null;
            }
        }
    }
}
