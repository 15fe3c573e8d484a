using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.LecturePlanNamespace
{
    /// <summary>
    /// Lesson names are kept as strings for XML; AvailableLessons holds types and is not
    /// serialized, so it is empty after loading.
    /// </summary>
    public class LecturePlan
    {
        #region Properties

        /// <summary>
        /// Gets or sets the intro lesson grade.
        /// </summary>
        /// <value>
        /// The intro lesson grade.
        /// </value>
        [XmlElement]
        public List<string> IntroLessons { get; set; }

        /// <summary>
        /// Gets or sets the mid lesson grade.
        /// </summary>
        /// <value>
        /// The mid lesson grade.
        /// </value>
        [XmlElement]
        public List<string> MidLessons { get; set; }

        /// <summary>
        /// Gets or sets the end lesson grade.
        /// </summary>
        /// <value>
        /// The end lesson grade.
        /// </value>
        [XmlElement]
        public List<string> EndLessons { get; set; }

        /// <summary>
        /// Gets or sets the available lessons.
        /// </summary>
        /// <value>
        /// The available lessons.
        /// </value>
        [XmlIgnore]
        public List<Type> AvailableLessons { get; set; }

        #endregion Properties

        #region Constructors



        /// <summary>
        /// Initializes a new instance of the <see cref="LecturePlan"/> class.
        /// </summary>
        public LecturePlan()
        {
            // Lists start empty rather than null, and the XML serializer appends loaded entries
            // into these same lists.
            IntroLessons = new List<string>();
            MidLessons = new List<string>();
            EndLessons = new List<string>();
            AvailableLessons = new List<Type>();
        }

        #endregion Constructors
    }
}
