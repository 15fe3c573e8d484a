/*
 * Opens the student's book: start runs the base logic and launches a coroutine that waits a random
 * 1.5 to 2 seconds before showing StudentBook, while completing does nothing.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class OpenBookExecutable : ExecutableAction
    {
        public OpenBookExecutable()
        {
            
        }

        public override string ToString()
        {
            return "Open book";
        }

        public override void Starting()
        {
            base.Starting();
            CoroutineStarter.StartCoroutine(WaitALittile());
        }

        IEnumerator WaitALittile()
        {
            yield return new WaitForSeconds(Random.Range(1.5f, 2.0f));

            (Actor as StudentAvatar).ShowObject("StudentBook");
        }

        public override void Completing()
        {
        }
    }
}
