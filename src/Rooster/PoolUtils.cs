/*
 * Forwards spawn and despawn calls to the PathologicalGames pool registered as "Pools"; the
 * generic overloads return the spawned object's component of type T.
 */
using PathologicalGames;
using UnityEngine;

namespace Rooster
{
    public static class PoolUtils
    {
        public const string POOL_KEY = "Pools";

        public static T Spawn<T>(Transform transform, Vector3 position, Quaternion rotation) where T : Component
        {
            // GetComponent gives null when the spawned object has no T.
            return PoolManager.Pools[POOL_KEY].Spawn(transform, position, rotation).GetComponent<T>();
        }

        public static T Spawn<T>(string prefabName, Vector3 position, Quaternion rotation) where T : Component
        {
            return PoolManager.Pools[POOL_KEY].Spawn(prefabName, position, rotation).GetComponent<T>();
        }

        public static Transform Spawn(string prefabName, Vector3 position, Quaternion rotation)
        {
            return PoolManager.Pools[POOL_KEY].Spawn(prefabName, position, rotation);
        }

        public static Transform Spawn(Transform transform, Vector3 position, Quaternion rotation)
        {
            return PoolManager.Pools[POOL_KEY].Spawn(transform, position, rotation);
        }

        public static void Despawn(Transform transform)
        {
            // Only an object active in itself is handed back to the pool, and an inactive one is
            // left as it is.
            if (transform.gameObject.activeSelf)
            {
                PoolManager.Pools[POOL_KEY].Despawn(transform);
            }
        }
    }
}
