/*
 * Opens the student's tablet: start runs the base logic, then a coroutine waits a random 1.5 to 2
 * seconds before showing the Tablet object; completing does nothing.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class OpenTabletExecutable : ExecutableAction
    {
        public OpenTabletExecutable()
        {
            
        }

        public override void Starting()
        {
            base.Starting();

            CoroutineStarter.StartCoroutine(WaitALittile());
        }

        IEnumerator WaitALittile()
        {
            yield return new WaitForSeconds(Random.Range(1.5f, 2.0f));

            (Actor as StudentAvatar).ShowObject("Tablet");
        }

        public override void Completing()
        {
        }
    }
}
