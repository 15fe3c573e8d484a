/*
 * Gathers the teacher's and every NPC's recorded base actions, together with their parameters,
 * into one list of history entries for saving. The teacher entry comes first, followed by one
 * entry per NPC keyed by its dictionary id. The parameterless constructors leave the properties
 * unset so that a serializer can fill them.
 */
using System.Collections.Generic;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace Assets.Scripts
{
    public class AvatarHistories
    {
        public AvatarHistories()
        {
            
        }

        /// <summary>
        /// Each NPC value must be a StudentAvatar that has a StudentAnimController. Otherwise the
        /// cast or the component lookup yields null and reading from it throws.
        /// </summary>
        public AvatarHistories(TeacherAvatar teacherAvatar, Dictionary<int, NpcAvatar> npcAvatars)
        {
            Histories = new List<AvatarHistory>();
            // The fixed id -1 marks the teacher entry, while NPC entries use their dictionary
            // keys.
            Histories.Add(new TeacherHistory
            {
                AvatarId = -1,
                History = teacherAvatar.History.GetBaseActions(),
                TeacherParams = teacherAvatar.Teacher.TeacherParams
            });
            foreach (var npcAvatar in npcAvatars)
            {
                Histories.Add(new StudentHistory
                {
                    AvatarId = npcAvatar.Key,
                    History = npcAvatar.Value.History.GetBaseActions(),
                    IsSitting = npcAvatar.Value.GetComponent<StudentAnimController>().IsSitting,
                    StudentParams = (npcAvatar.Value as StudentAvatar).Student.GetMindSnapshot()
                });
            }
        }

        public List<AvatarHistory> Histories { get; set; }
    }

    public class AvatarHistory
    {
        public AvatarHistory()
        {
            
        }

        public int AvatarId { get; set; }
        /// <summary>
        /// Only student entries set this, so the teacher entry keeps false.
        /// </summary>
        public bool IsSitting { get; set; }
        public List<BaseAction> History { get; set; }
    }

    public class TeacherHistory : AvatarHistory
    {
        public TeacherHistory()
        {
            
        }

        public TeacherParams TeacherParams { get; set; }
    }

    public class StudentHistory : AvatarHistory
    {
        public StudentHistory()
        {
            
        }

        public MindSnapshot StudentParams { get; set; }
    }
}
