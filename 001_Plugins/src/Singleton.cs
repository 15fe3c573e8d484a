using UnityEngine;

namespace Scripts.Utils
{
    /// <summary>
    /// Base of a component with one instance in the scene, reached through Instance.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                }
                return _instance;
            }
        }
    }
}
