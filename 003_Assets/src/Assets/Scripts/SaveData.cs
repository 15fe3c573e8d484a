/*
 * Captures the game state needed to resume: the clock, the per-avatar histories, and the ids of
 * the trigger sets that have already fired for actions and for missions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;

namespace Assets.Scripts
{
    public class SaveData
    {
        public SaveData()
        {
            
        }

        public SaveData(
            Dictionary<TriggerMediatorSet, List<ExecutableAction>> listeners,
            Dictionary<TriggerMediatorSet, MissionMediator> missionMediatorListeners,
            TeacherAvatar teacherAvatar,
            Dictionary<int, NpcAvatar> npcAvatars,
            int time)
        {
            Time = time;
            AvatarHistories = new AvatarHistories(teacherAvatar, npcAvatars);
            // Only trigger sets with Fired set are recorded. They are stored as their TupleId
            // Guids rather than as the mediator objects.
            DoneActions = listeners
                .Where(x => x.Key.Fired)
                .Select(x => x.Key.TupleId).ToList();
            DoneMissions = missionMediatorListeners
                .Where(x => x.Key.Fired)
                .Select(x => x.Key.TupleId).ToList();
        }

        public int Time { get; set; }
        public List<Guid> DoneActions { get; set; }
        public List<Guid> DoneMissions { get; set; }
        public AvatarHistories AvatarHistories { get; set; }
    }
}
