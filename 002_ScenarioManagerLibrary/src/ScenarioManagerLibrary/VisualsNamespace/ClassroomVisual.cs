/*
 * A classroom visual that adds seat and group-work counts, width, height and a list of classroom
 * states to Visual. Each set of either count calls Changed with the property's name, even when the
 * value is unchanged, while Width, Height and the list raise nothing.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.VisualsNamespace
{
    public class ClassroomVisual : Visual
    {
        private int _seatCount;
        private int _groupWorkCount;


        [XmlAttribute]
        public int SeatCount
        {
            get
            {
                return _seatCount;
            }
            set
            {
                _seatCount = value;
                Changed("SeatCount");
            }
        }

        [XmlAttribute]
        public float Width { get; set; }

        [XmlAttribute]
        public float Height { get; set; }

        [XmlAttribute]
        public int GroupWorkCount
        {
            get
            {
                return _groupWorkCount;
            }
            set
            {
                _groupWorkCount = value;
                Changed("GroupWorkCount");
            }
        }
        
        /// <summary>
        /// Serialized as one ClassRoomStates element with a ClassRoomState child for each entry.
        /// </summary>
        [XmlArray("ClassRoomStates")]
        [XmlArrayItem(typeof(ClassRoomState), ElementName = "ClassRoomState")]
        public List<ClassRoomState> ClassRoomStates { get; set; }
    }
}
