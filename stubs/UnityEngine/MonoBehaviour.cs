// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): the base of scripts; coroutines and Invoke run on the stand-in's frame loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Hands coroutines and delayed Invoke calls to Engine. A coroutine named by a string is found
    /// by reflection, with zero or one argument, and an inactive object logs an error instead of
    /// starting one.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, liveEnabled, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
        }

        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, routine); }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }

        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

        public void CancelInvoke() { Engine.CancelInvokes(this); }

        public static void print(object message) { Debug.Log(message); }
    }
}
