using UnityEngine;

namespace PriviZo.ThreeDChart
{
    /// <summary>
    /// Base of the scripts reached as one shared instance. The first access to Instance creates a
    /// GameObject named after T with a T added to it; once that T is destroyed, the next access
    /// makes a new one.
    /// </summary>
    public class SingletonBase<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }
    }
}
