/*
 * Gives each MonoBehaviour type T one shared instance: Instance finds an existing T in the scene
 * or, if none exists, creates a GameObject carrying T that survives scene loads.
 */
using UnityEngine;

namespace Rooster
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        /// <summary>
        /// Subclasses that override Awake must call this base to keep the duplicate check.
        /// </summary>
        public virtual void Awake()
        {
            // Any instance but the established one destroys itself, whatever order they are found in.
            if (Instance != this)
            {
                Destroy(gameObject);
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
                    // With more than one T present, the one found first is returned as it is.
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
