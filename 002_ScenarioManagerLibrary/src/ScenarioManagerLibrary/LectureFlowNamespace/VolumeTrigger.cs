using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    /// <summary>
    /// Fires while the avatar VolumeTrespasserId (an avatar id or a SpecialReceiverId) is inside
    /// the volume named VolumeName.
    /// </summary>
    public class VolumeTrigger : KarmaTrigger
    {
        [Editor]
        public string VolumeName { get; set; }

        [Editor]
        public int VolumeTrespasserId { get; set; }
    }
}
