using PathologicalGames;
using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// Every spawn and despawn goes through the single pool named POOL_KEY.
    /// </summary>
    public static class PoolUtils
    {
        public const string POOL_KEY = "Pools";

        public static T Spawn<T>(Transform transform, Vector3 position, Quaternion rotation) where T : Component
        {
            Transform newObject = PoolManager.Pools[POOL_KEY].Spawn(transform, position, rotation);
            T component = newObject.GetComponent<T>();
            return component;
        }

        public static T Spawn<T>(string prefapName, Vector3 position, Quaternion rotation) where T : Component
        {
            Transform newObject = PoolManager.Pools[POOL_KEY].Spawn(prefapName, position, rotation);
            T component = newObject.GetComponent<T>();
            return component;
        }

        public static Transform Spawn(string prefapName, Vector3 position, Quaternion rotation)
        {
            Transform newObject = PoolManager.Pools[POOL_KEY].Spawn(prefapName, position, rotation);
            return newObject;
        }

        public static Transform Spawn(Transform transform, Vector3 position, Quaternion rotation)
        {
            Transform newObject = PoolManager.Pools[POOL_KEY].Spawn(transform, position, rotation);
            return newObject;
        }

        public static void Despawn(Transform transform)
        {
            // Inactive objects are skipped, so despawning the same transform twice does nothing
            // the second time.
            if (transform.gameObject.activeSelf)
            {
                PoolManager.Pools[POOL_KEY].Despawn(transform);
            }
        }
    }
}
