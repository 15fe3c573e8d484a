/*
 * Gathers a scenario's campus, school, teachers' room, classroom and other environment item into
 * one object, each saved as an XML element, along with an icon name. After loading, SetVisuals
 * links each part and each student to its visual by name. SetAiDefaults gives every student with a
 * preset personality type the matching personality. Neither method depends on the other having
 * run.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using ScenarioManagerLibrary.AISettingsNamespace;
using ScenarioManagerLibrary.VisualsNamespace;
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// Scenario Environment data serialization class
    /// Don't process business logic for scenario environment purpose
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ScenarioEnvironment
    {
        [XmlElement]
        public string IconName { get; set; }
        [XmlElement]
        public Campus Campus { get; set; }
        [XmlElement]
        public School School { get; set; }
        [XmlElement]
        public TeachersRoom TeachersRoom { get; set; }
        [XmlElement]
        public Classroom Classroom { get; set; }
        [XmlElement]
        public OtherEnvironmentItem OtherEnvironmentItem { get; set; }

        public ScenarioEnvironment()
            :base()
        {
            // All five parts are created up front, so the methods below can reach
            // Classroom.Students and each part's VisualName on a new object without null checks.
            Campus = new Campus();
            School = new School();
            TeachersRoom = new TeachersRoom();
            Classroom = new Classroom();
            OtherEnvironmentItem = new OtherEnvironmentItem();
        }
        
        /// <summary>
        /// Initialize AI personality of every student whose personality type is not custom
        /// </summary>
        public void SetAiDefaults()
        {
            foreach (Student s in this.Classroom.Students)
            {
                // A student whose type is Custom keeps its current Personality; any other type
                // overwrites it from OceanPersonality.GetPersonalityFrom.
                if (s.PersonalityType != PersonalityType.Custom)
                    s.Personality = OceanPersonality.GetPersonalityFrom(s.PersonalityType);
            }
        }

        /// <summary>
        /// Initialize Scenario Environment object from Visuals xml file.
        /// </summary>
        /// <param name="Visuals"></param>
        public void SetVisuals(Visuals Visuals)
        {
            // A null Visuals catalogue leaves everything unchanged.
            if (Visuals != null)
            {
                // A visual that is already set is kept, and a null or empty VisualName is skipped.
                // Otherwise First throws InvalidOperationException when no entry has exactly that
                // name, which stops every later part from being linked.
                if (this.Campus.Visual == null && !string.IsNullOrEmpty(this.Campus.VisualName))
                {
                    this.Campus.Visual = Visuals.CampusVisuals.First(x => x.Name == this.Campus.VisualName);
                }

                if (this.School.Visual == null && !string.IsNullOrEmpty(this.School.VisualName))
                {
                    this.School.Visual = Visuals.SchoolVisuals.First(x => x.Name == this.School.VisualName);
                }

                if (this.TeachersRoom.Visual == null && !string.IsNullOrEmpty(this.TeachersRoom.VisualName))
                {
                    this.TeachersRoom.Visual = Visuals.TeachersRoomVisuals.First(x => x.Name == this.TeachersRoom.VisualName);
                }

                if (this.Classroom.Visual == null && !string.IsNullOrEmpty(this.Classroom.VisualName))
                {
                    this.Classroom.Visual = Visuals.ClassroomVisuals.First(x => x.Name == this.Classroom.VisualName);
                }

                // Students are resolved the same way against StudentVisuals, after the four
                // room-level parts, so a failed student lookup leaves those parts already linked.
                foreach (var student in this.Classroom.Students)
                {
                    if (student.Visual == null && !string.IsNullOrEmpty(student.VisualName))
                    {
                        student.Visual = Visuals.StudentVisuals.First(x => x.Name == student.VisualName);
                    }
                }
            }
        }
    }
}
