/*
 * Uses the same lookup as Singleton, but a created instance isn't marked DontDestroyOnLoad, so it
 * belongs to the current scene, and no Awake removes duplicate copies.
 */
using UnityEngine;

namespace Rooster
{
    public class SingletonGame<T> : MonoBehaviour where T : MonoBehaviour
    {     
        private static T _instance;
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }
                    if (_instance == null)
                    {
                        // An object is created only when no T is in the scene; once it is
                        // destroyed the cached reference compares equal to null and a new lookup
                        // runs.
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T);
                    }
                }
                return _instance;
            }
        }
    }
}
