/*
 * Defines the plug-cable teacher action, whose only data of its own is a CableType string that
 * cloning copies and equality compares.
 */
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PlugCable : TeacherAction 
    {
        [Editor]
        public string CableType { get; set; }
        
        public PlugCable()
        {
            Name = "Plug Cable.";
            Text = Localizer.Instance.GetString(StringId.PlugCable);
        }

        public PlugCable(PlugCable other)
            : base (other)
        {
            CableType = other.CableType;
        }

        public override BaseAction Clone()
        {
            return new PlugCable(this);
        }

        public override bool IsEqual(BaseAction arg)
        {
            // Because && stops at the first false, the cast and the CableType check run only after
            // base.IsEqual returns true. String == compares contents, so two null cable types also
            // match.
            return base.IsEqual(arg) && (arg as PlugCable).CableType == this.CableType;
        }
    }
}
