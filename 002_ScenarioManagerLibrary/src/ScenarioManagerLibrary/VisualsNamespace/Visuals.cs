/*
 * Serves as the catalogue of named visuals for students, teachers, the school, the teachers' room,
 * the classroom and the campus, each kept in its own XML array. ScenarioEnvironment.SetVisuals
 * looks up entries in these lists by name, and GetVisual offers the same lookup chosen by type.
 * Serialize turns the whole catalogue back into an XML string.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.VisualsNamespace
{
    /// <summary>
    /// Visuals xml file serialization class
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Visuals
    {
        [XmlArray("StudentVisuals")]
        [XmlArrayItem("StudentVisual")]
        public List<StudentVisual> StudentVisuals { get; set; }

        [XmlArray("TeacherVisuals")]
        [XmlArrayItem("TeacherVisual")]
        public List<TeacherVisual> TeacherVisuals { get; set; }

        [XmlArray("SchoolVisuals")]
        [XmlArrayItem("SchoolVisual")]
        public List<SchoolVisual> SchoolVisuals { get; set; }

        [XmlArray("TeachersRoomVisuals")]
        [XmlArrayItem("TeachersRoomVisual")]
        public List<TeachersRoomVisual> TeachersRoomVisuals { get; set; }

        [XmlArray("ClassroomVisuals")]
        [XmlArrayItem("ClassroomVisual")]
        public List<ClassroomVisual> ClassroomVisuals { get; set; }

        [XmlArray("CampusVisuals")]
        [XmlArrayItem("CampusVisual")]
        public List<CampusVisual> CampusVisuals { get; set; }

        public Visuals()
        {
            // Every list starts empty rather than null, so a lookup on a fresh catalogue fails
            // inside First instead of on a null list.
            StudentVisuals = new List<StudentVisual>();
            TeacherVisuals = new List<TeacherVisual>();
            SchoolVisuals = new List<SchoolVisual>();
            TeachersRoomVisuals = new List<TeachersRoomVisual>();
            ClassroomVisuals = new List<ClassroomVisual>();
            CampusVisuals = new List<CampusVisual>();
        }

        /// <summary>
        /// Serialize object to xml string
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            // The serializer is built for the Visuals type, so the output's root element is
            // Visuals, with one array element per list.
            XmlSerializer xs = new XmlSerializer(typeof(Visuals));
            StringWriter writer = new StringWriter();
            xs.Serialize(writer, this);
            string res = writer.ToString();
            // The writer is closed only after ToString has copied out the text.
            writer.Close();
            return res;
        }

        public T GetVisual<T>(string name) where T : BaseModel
        {
            // The requested type must match exactly, so a subclass of a listed visual type falls
            // through to the final return. Within a matched list, First throws
            // InvalidOperationException if no entry has the given name.
            if (typeof(T) == typeof(StudentVisual))
                return (T)(this.StudentVisuals.First(x => x.Name == name) as T);
            else if (typeof(T) == typeof(TeacherVisual))
                return (T)(this.TeacherVisuals.First(x => x.Name == name) as T);
            else if (typeof(T) == typeof(SchoolVisual))
                return (T)(this.SchoolVisuals.First(x => x.Name == name) as T);
            else if(typeof(T) == typeof(TeachersRoomVisual))
                return (T)(this.TeachersRoomVisuals.First(x => x.Name == name) as T);
            else if(typeof(T) == typeof(ClassroomVisual))
                return (T)(this.ClassroomVisuals.First(x => x.Name == name) as T);
            else if(typeof(T) == typeof(CampusVisual))
                return (T)(this.CampusVisuals.First(x => x.Name == name) as T);

            // Any other BaseModel type yields default(T), which is null for a class.
            return default(T);
        }
    }
}
