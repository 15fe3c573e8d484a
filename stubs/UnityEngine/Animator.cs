// Stand-in for the Unity engine (UnityEngine.Animator and friends): holds its parameters, layer weights and the state asked for; animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        public float speed { get; set; } = 1f;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        T Get<T>(string name)
        {
            object v;
            return parameters.TryGetValue(StringToHash(name), out v) && v is T ? (T)v : default(T);
        }

        public bool GetBool(string name) { return Get<bool>(name); }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { parameters[id] = value; }
        public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }

        public float GetLayerWeight(int layerIndex)
        {
            float w;
            return layerWeights.TryGetValue(layerIndex, out w) ? w : (layerIndex == 0 ? 1f : 0f);
        }

        public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }

        /// <summary>
        /// Always false, as no transitions run here; Unity reports whether the layer is partway
        /// through a transition.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }

        public void Play(string stateName) { Play(stateName, -1, 0f); }

        /// <summary>
        /// Empty, so no state is entered; Unity switches the layer to the named state.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get { return 0f; } }
    }

    public class ScriptableObject : Object { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    [System.Serializable]
    public class AnimationCurve
    {
        /// <summary>
        /// Always 0; Unity samples the curve's keys at the given time.
        /// </summary>
        public float Evaluate(float time) { return 0f; }
    }
}
