/*
 * Defines the abstract base for lecture actions, plus the image-requirement record they list.
 * TeacherLecture adds timing, a lecture type, a lesson-plan slot, display fields, audio and image
 * requirements to TeacherAction. Its ShouldSerialize methods leave default or empty values out of
 * the serialized output.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class LectureImageRequirement
    {
        [XmlAttribute]
        public string TechType { get; set; }

        [XmlAttribute]
        public string Folder { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild instances.
        /// </summary>
        public LectureImageRequirement()
        {

        }

        public LectureImageRequirement(string tech, string folder, string filename)
        {
            TechType = tech;
            Folder = folder;
            Name = filename;
        }

        public override string ToString()
        {
            // Joins the three parts with dots: A, B and c.png give A.B.c.png. A null part becomes
            // empty, so a null Folder gives A..c.png.
            return TechType + "." + Folder + "." + Name;
        }
    }

    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public abstract class TeacherLecture : TeacherAction
    {
        public float MaxDuration { get; set; }
        public float TickMin { get; set; }
        public float TickMax { get; set; }
        /// <summary>
        /// The tick values are written as a pair: if either is non-zero, both are kept.
        /// </summary>
        public bool ShouldSerializeTickMin() { return (TickMin != 0f || TickMax != 0f); }
        public bool ShouldSerializeTickMax() { return (TickMin != 0f || TickMax != 0f); }

        [XmlAttribute]
        public TeacherLectureType LectureType { get; set; }
        /// <summary>
        /// LectureType is left out when it holds the enum's zero value, which subclasses that never
        /// set it keep.
        /// </summary>
        public bool ShouldSerializeLectureType() { return (LectureType != 0); }

        [XmlAttribute]
        public LessonPlanSlot LessonPlanSlot { get; set; }

        public string Label { get; set; }
        public bool ExecuteImmediately { get; set; }
        public string TimelineIcon { get; set; }

        public string RelatedAudio { get; set; }
        public bool ShouldSerializeRelatedAudio() { return !string.IsNullOrEmpty(RelatedAudio); }

        public List<LectureImageRequirement> ImageRequirements { get; set; }
        public bool ShouldSerializeImageRequirements() { return (ImageRequirements != null && ImageRequirements.Count > 0); }


        public TeacherLecture()
        {
            // Each new lecture starts with an empty image list. A copy gets a new list that holds
            // the same LectureImageRequirement objects, so editing an element's fields shows in
            // both actions.
            ImageRequirements = new List<LectureImageRequirement>();
        }

        public TeacherLecture(TeacherLecture other)
            : base(other)
        {
            MaxDuration = other.MaxDuration;
            TickMin = other.TickMin;
            TickMax = other.TickMax;
            LectureType = other.LectureType;
            LessonPlanSlot = other.LessonPlanSlot;
            Label = other.Label;
            ExecuteImmediately = other.ExecuteImmediately;
            TimelineIcon = other.TimelineIcon;
            RelatedAudio = other.RelatedAudio;
            // The clone gets its own list, so adding to one action's list leaves the other as it was.
            ImageRequirements = other.ImageRequirements == null ? null : new List<LectureImageRequirement>(other.ImageRequirements);
        }
    }
}
