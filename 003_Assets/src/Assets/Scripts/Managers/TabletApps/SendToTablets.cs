/*
 * A tablet application type that adds nothing to its base class.
 */
using Assets.Scripts.Avatars;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Managers.TabletApps
{
    public class SendToTablets : TabletApplication
    {
        public SendToTablets()
        {
            
        }
    }
}
