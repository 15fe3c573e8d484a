/*
 * Fires when a chosen avatar has been inside a named volume long enough. Check looks for the
 * volume name in the TriggeredVolumes of the teacher, of one student avatar, or of any avatar.
 * While the name is found, it counts the inherited Time down and fires once Time goes below zero.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts
{
    public class VolumeTriggerMediator : TriggerMediator
    {
        private readonly VolumeTrigger _volumeTrigger;

        public VolumeTriggerMediator(KarmaTrigger trig) : base(trig)
        {
            _volumeTrigger = trig as VolumeTrigger;
            if (_volumeTrigger == null)
                Debug.LogError("VolumeTriggerMediator has wrong type of KarmaTrigger : " +
                                      trig.GetType());
        }

        public override void SetCheckFunction(List<Actions.ExecutableAction> flowExecActions, List<MissionMediator> flowMediators,
            Dictionary<int, NpcAvatar> npcAvatars, TeacherAvatar teacherAvatar, List<FlowEntry> listeners)
        {
            Check = () => {

                bool bContain = false;
                string volName = _volumeTrigger.VolumeName;

                if (_volumeTrigger.VolumeTrespasserId == (long) SpecialReceiverId.all)
                {
                    bContain = teacherAvatar.TriggeredVolumes.Contains(volName);
                    // A single student avatar inside is enough; the Unity object test skips
                    // entries that are null or destroyed.
                    foreach (NpcAvatar avatar in npcAvatars.Values)
                        if (avatar && avatar.TriggeredVolumes.Contains(volName))
                            bContain = true;
                }
                else if (_volumeTrigger.VolumeTrespasserId == (long) SpecialReceiverId.teacher)
                {
                    bContain = teacherAvatar.TriggeredVolumes.Contains(volName);
                }
                else
                {
                    // Any other id is used as a key into the student avatar dictionary. An unknown
                    // id logs an error on every call and leaves the check false.
                    NpcAvatar avatar;
                    npcAvatars.TryGetValue(_volumeTrigger.VolumeTrespasserId, out avatar);
                    if(avatar)
                        bContain = avatar.TriggeredVolumes.Contains(volName);
                    else Debug.LogError("Trigger Check() Error: Volume trespasser ID couldn't be found : "+ _volumeTrigger.VolumeTrespasserId);
                }

                if (bContain)
                {
                    // Time is not restored when the avatar leaves, so time spent inside over
                    // separate visits adds up.
                    Time -= KarmaTime.DeltaTime;
                    return Time < 0;
                }
                else return false;

            };
        }
    }
}
