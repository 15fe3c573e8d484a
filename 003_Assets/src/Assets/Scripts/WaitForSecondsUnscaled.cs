/*
 * A yield instruction that holds a coroutine until a set number of real seconds pass, measured by
 * Time.realtimeSinceStartup so time scale does not stretch it.
 */
using UnityEngine;


namespace Assets.Scripts
{
    // Used to make realtime method calls
    public class WaitForSecondsUnscaled : CustomYieldInstruction
    {
        private float waitTime;
        private float waitUntil;

        // current realtime time + waittime
        public WaitForSecondsUnscaled(float time)
        {
            waitTime = time;
            waitUntil = Time.realtimeSinceStartup + waitTime;
        }

        public override bool keepWaiting
        {
            get { return Time.realtimeSinceStartup < waitUntil; }
        }

        public void Reset()
        {
            // Re-arms the same duration from now, so one instance can be reused.
            waitUntil = Time.realtimeSinceStartup + waitTime;
        }
    }
}
