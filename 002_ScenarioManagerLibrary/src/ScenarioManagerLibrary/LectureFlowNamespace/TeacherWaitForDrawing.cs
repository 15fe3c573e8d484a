/*
 * A teacher action holding a list of line segments that can be edited as one text string through
 * LineString. LineString is marked XmlIgnore, unlike Lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ScenarioManagerLibrary.CommonNamespace;
using EditorAttribute = ScenarioManagerLibrary.CommonNamespace.EditorAttribute;
using ScenarioManagerLibrary.LocalizationNamespace;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherWaitForDrawing : TeacherAction
    {
        public List<Line> Lines { get; set; }

        [Editor]
        [XmlIgnore]
        public string LineString
        {
            get
            {
                string res = "";
                // Each segment becomes x1,y1,x2,y2 followed by ';', so segments (1,2,3,4) and
                // (5,6,7,8) give "1,2,3,4;5,6,7,8;".
                foreach (Line l in Lines)
                {
                    res += l.x1 + "," + l.y1 + "," + l.x2 + "," + l.y2;
                    res += ";";
                }
                return res;
            }
            set
            {
                // The setter replaces every line. Splitting "1,2,3,4;5,6,7,8;" gives three pieces,
                // and the trailing empty piece is dropped by the four-part check below.
                Lines.Clear();
                string[] lines = value.Split(';');
                if (lines.Length != 0)
                {
                    foreach (string l in lines)
                    {
                        string[] points = l.Split(',');
                        if (points.Length == 4)
                        {
                            // A part that is not an integer makes Convert.ToInt32 throw, which
                            // leaves Lines holding only the segments parsed before it.
                            Lines.Add(new Line(Convert.ToInt32(points[0]), Convert.ToInt32(points[1]), Convert.ToInt32(points[2]), Convert.ToInt32(points[3])));
                        }
                    }
                }
            }
        }

        public TeacherWaitForDrawing()
        {
            Lines = new List<Line>();
            Name = "TeacherWaitForDrawing action.";
            Text = Localizer.Instance.GetString(StringId.TeacherWaitForDrawing);
        }

        public TeacherWaitForDrawing(TeacherWaitForDrawing other) : base(other)
        {
            // The list is copied, so a clone and its source edit separate lines.
            Lines = other.Lines == null ? null : new List<Line>(other.Lines);
        }

        public override BaseAction Clone()
        {
            return new TeacherWaitForDrawing(this);
        }
    }
}
