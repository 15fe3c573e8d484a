using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.VisualsNamespace
{
    public class ClassRoomState
    {
        [XmlAttribute]
        public int Id { get; set; }
        public string VisualName { get; set; }
        public string Description { get; set; }
   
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
        [XmlAttribute]
        public string Position {
            get
            {
                return PosX + "," + PosY + "," + PosZ;
            }
            set
            {
                PosX = float.Parse(value.Split(',')[0]);
                PosY = float.Parse(value.Split(',')[1]);
                PosZ = float.Parse(value.Split(',')[2]);
            }
        }
        [XmlAttribute]
        public string Rotation
        {
            get
            {
                return RotX + "," + RotY + "," + RotZ;
            }
            set
            {
                RotX = float.Parse(value.Split(',')[0]);
                RotY = float.Parse(value.Split(',')[1]);
                RotZ = float.Parse(value.Split(',')[2]);
            }
        }
    }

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
                return PosX + "," + PosY + "," + PosZ;
            }
            set
            {
                PosX = float.Parse(value.Split(',')[0]);
                PosY = float.Parse(value.Split(',')[1]);
                PosZ = float.Parse(value.Split(',')[2]);
            }
        }
        [XmlAttribute]
        public string Rotation
        {
            get
            {
                return RotX + "," + RotY + "," + RotZ;
            }
            set
            {
                RotX = float.Parse(value.Split(',')[0]);
                RotY = float.Parse(value.Split(',')[1]);
                RotZ = float.Parse(value.Split(',')[2]);
            }
        }
    }
}
