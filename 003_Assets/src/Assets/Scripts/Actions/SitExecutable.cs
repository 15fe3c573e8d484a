/*
 * Seats a student: the precheck fails if the animator already reports sitting, and on start the
 * duration becomes a random value from 0 up to but not including 1, after which a coroutine marks
 * the animator as sitting.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class SitExecutable : StudentExecutableAction
    {
        /// <summary>
        /// One generator shared by all instances.
        /// </summary>
        private static readonly System.Random Random = new System.Random();
        public SitExecutable()
        {

        }
        
        public override bool Precheck(TeacherAvatar ta = null)
        {
            return base.Precheck(ta) && !Actor.GetComponent<StudentAnimController>().IsSitting;
        }

        public override void Starting()
        {
            base.Starting();

            Duration = (float)Random.NextDouble();
            CoroutineStarter.StartCoroutine(WaitALittle(Duration));
        }

        IEnumerator WaitALittle(float noise)
        {
            yield return new WaitForSeconds(noise);
            Actor.GetComponent<StudentAnimController>().IsSitting = true;
        }
    }
}
