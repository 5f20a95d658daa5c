using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// Persistent singleton: an instance created on demand survives scene loads.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public virtual void Awake()
        {
            // Only the second found instance is destroyed; a third or later one stays.
            T[] instances = FindObjectsOfType<T>();
            if (instances.Length > 1)
            {
                Destroy(instances[1].gameObject);
            }
        }

        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));
                    // With duplicates in the scene it returns early, leaving the found one
                    // unpersisted.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }
                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T);
                        DontDestroyOnLoad(singleton);
                    }
                }
                return _instance;
            }
        }
    }
}
