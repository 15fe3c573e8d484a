// Stand-in for More Effective Coroutines (MovementEffects.Timing): a float coroutine runs on a hidden object through the engine's coroutines, each yielded value being a wait in seconds (0: the next frame).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MovementEffects
{
    public class Timing : MonoBehaviour
    {
        private static Timing _instance;

        public static void RunCoroutine(IEnumerator<float> coroutine)
        {
            if (_instance == null)
            {
                var go = new GameObject("Movement Effects");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<Timing>();
            }
            _instance.StartCoroutine(Run(coroutine));
        }

        public static float WaitForSeconds(float waitTime)
        {
            return waitTime;
        }

        private static IEnumerator Run(IEnumerator<float> coroutine)
        {
            while (coroutine.MoveNext())
            {
                if (coroutine.Current > 0f) yield return new UnityEngine.WaitForSeconds(coroutine.Current);
                else yield return null;
            }
        }
    }
}
