/*
 * Lets static code run Unity coroutines by routing every start and stop call to one
 * MonoBehaviourScript on a persistent GameObject, created the first time the class is used. All
 * callers share that host, so StopAllCoroutines also stops coroutines that other callers started
 * here.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts
{
    // Used for starting and stopping coroutines that are not belong to a MonoBehaviour script.
    public static class CoroutineStarter
    {
        private static readonly MonoBehaviour coroutineStarter;

        /// <summary>
        /// DontDestroyOnLoad keeps the host, and its running coroutines, alive across scene loads.
        /// </summary>
        static CoroutineStarter()
        {
            var coroutineStarterObject = new GameObject("CoroutineStarter");
            coroutineStarter = coroutineStarterObject.AddComponent<MonoBehaviourScript>();
            Object.DontDestroyOnLoad(coroutineStarter.gameObject);
        }

        public static Coroutine StartCoroutine(IEnumerator function)
        {
            return coroutineStarter.StartCoroutine(function);
        }

        public static void StopCoroutine(IEnumerator function)
        {
            // A null handle is ignored rather than passed to Unity.
            if (function != null)
                coroutineStarter.StopCoroutine(function);
        }

        public static void StopCoroutine(Coroutine function)
        {
            if (function != null)
                coroutineStarter.StopCoroutine(function);
        }

        public static void StopAllCoroutines()
        {
            coroutineStarter.StopAllCoroutines();
        }
    }
}
