/*
 * Student laugh action lasting 15: on start it plays the laugh animation and picks a random laugh
 * voice clip matching the student's model gender, and on completion it stops the actor's audio.
 */
using System;
using System.Linq;
using ScenarioManagerLibrary.Common;

namespace Assets.Scripts.Actions
{
    public class LaughExecutable : StudentExecutableAction
    {
        public LaughExecutable()
        {
            Duration = 15;
            Icon = PrefabType.LaughBillboardIcon;
        }

        public override void Starting()
        {
            base.Starting();

            Actor.AnimController.SetStudentAnimation(StudentAnim.Laugh);

            var idStr = (Actor as StudentAvatar).Student.Visual.ModelGender.ToString();
            // Candidates are all PrefabType names containing the gender name followed by Laugh, so
            // the naming of enum members decides which clips can play.
            var prefabsOfGender = Enum.GetNames(typeof(PrefabType)).Where(x => x.IndexOf(idStr + "Laugh") != -1);

            var chosenVoiceClipGenString = prefabsOfGender.Random();
            if (chosenVoiceClipGenString != null)
            {
                var chosenVoiceClipGen = (PrefabType)Enum.Parse(typeof(PrefabType), prefabsOfGender.Random());

                Actor.Audio.Play(chosenVoiceClipGen);
            }
        }

        public override void Completing()
        {
            base.Completing();
            Actor.Audio.Stop();
        }
    }
}
