/*
 * Describes classroom layouts for XML. A ClassRoomState with an id, visual name and description
 * lists seat and desk locations, each with a position and a rotation. Each location keeps six
 * floats that XML ignores. The Position and Rotation attributes carry them as comma-separated
 * invariant-culture text and parse that text back into the floats on load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.VisualsNamespace
{
    public class ClassRoomState
    {
        [XmlAttribute]
        public int Id { get; set; }
        public string VisualName { get; set; }
        public string Description { get; set; }
   
        /// <summary>
        /// No constructor creates these lists, so they are null on a new instance until assigned.
        /// </summary>
        public List<SeatLocation> SeatLocations { get; set; }
        public List<DeskLocation> DeskLocations {get;set;}

    }
    public class SeatLocation
    {
        [XmlIgnore]
        public float PosX { get; set; }
        [XmlIgnore]
        public float PosY { get; set; }
        [XmlIgnore]
        public float PosZ { get; set; }
        [XmlIgnore]
        public float RotX { get; set; }
        [XmlIgnore]
        public float RotY { get; set; }
        [XmlIgnore]
        public float RotZ { get; set; }
        /// <summary>
        /// The getter joins X, Y and Z with commas in invariant culture, so 1.5, 0, -2 gives
        /// "1.5,0,-2" on any machine, and a locale decimal comma never collides with the separator.
        /// The setter parses parts 0 to 2. Fewer than three parts throws IndexOutOfRangeException,
        /// extra parts are ignored, and non-numeric text throws FormatException. Coordinates parsed
        /// before a failure stay updated.
        /// </summary>
        [XmlAttribute]
        public string Position {
            get
            {
                return PosX.ToString(CultureInfo.InvariantCulture) + "," + PosY.ToString(CultureInfo.InvariantCulture) + "," + PosZ.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                PosX = float.Parse(value.Split(',')[0], CultureInfo.InvariantCulture);
                PosY = float.Parse(value.Split(',')[1], CultureInfo.InvariantCulture);
                PosZ = float.Parse(value.Split(',')[2], CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Uses the same format and parsing rules as Position, applied to RotX, RotY and RotZ.
        /// </summary>
        [XmlAttribute]
        public string Rotation
        {
            get
            {
                return RotX.ToString(CultureInfo.InvariantCulture) + "," + RotY.ToString(CultureInfo.InvariantCulture) + "," + RotZ.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                RotX = float.Parse(value.Split(',')[0], CultureInfo.InvariantCulture);
                RotY = float.Parse(value.Split(',')[1], CultureInfo.InvariantCulture);
                RotZ = float.Parse(value.Split(',')[2], CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// Has the same fields and text format as SeatLocation; as a list item it serializes under its
    /// own DeskLocation element name.
    /// </summary>
    public class DeskLocation
    {
        [XmlIgnore]
        public float PosX { get; set; }
        [XmlIgnore]
        public float PosY { get; set; }
        [XmlIgnore]
        public float PosZ { get; set; }
        [XmlIgnore]
        public float RotX { get; set; }
        [XmlIgnore]
        public float RotY { get; set; }
        [XmlIgnore]
        public float RotZ { get; set; }
        [XmlAttribute]
        public string Position
        {
            get
            {
                return PosX.ToString(CultureInfo.InvariantCulture) + "," + PosY.ToString(CultureInfo.InvariantCulture) + "," + PosZ.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                PosX = float.Parse(value.Split(',')[0], CultureInfo.InvariantCulture);
                PosY = float.Parse(value.Split(',')[1], CultureInfo.InvariantCulture);
                PosZ = float.Parse(value.Split(',')[2], CultureInfo.InvariantCulture);
            }
        }
        [XmlAttribute]
        public string Rotation
        {
            get
            {
                return RotX.ToString(CultureInfo.InvariantCulture) + "," + RotY.ToString(CultureInfo.InvariantCulture) + "," + RotZ.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                RotX = float.Parse(value.Split(',')[0], CultureInfo.InvariantCulture);
                RotY = float.Parse(value.Split(',')[1], CultureInfo.InvariantCulture);
                RotZ = float.Parse(value.Split(',')[2], CultureInfo.InvariantCulture);
            }
        }
    }
}
