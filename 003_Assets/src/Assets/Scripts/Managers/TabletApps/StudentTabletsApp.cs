/*
 * A tablet app that exposes the current actions of every NPC avatar, keyed by avatar.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using ScenarioManagerLibrary.Common.AppResources;

namespace Assets.Scripts.Managers.TabletApps
{
    public class StudentTabletsApp : TabletApplication
    {
        public Dictionary<NpcAvatar, List<ExecutableAction>> StudentBehaviour
        {
            // Rebuilt from the game state's NPC dictionary on every read, so it reflects the
            // avatars present at that moment.
            get { return InterLevelData.UnityGameState.NpcAvatars.ToDictionary(item => item.Value, item => item.Value.CurrentActions); }
        }

        public StudentTabletsApp(IActionFactory af, StudentTabletsAppResources res)
        {
            
        }

        public void CheckAllStudents()
        {
                
        }
    }    
}
