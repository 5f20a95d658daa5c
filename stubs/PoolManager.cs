// Stand-in for PathologicalGames' PoolManager: Pools[name] is the scene's SpawnPool of that name,
// which reuses despawned instances of a prefab before it copies the prefab again.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        public SpawnPool this[string key] => Array.Find(UnityEngine.Object.FindObjectsOfType<SpawnPool>(), pool => pool.poolName == key);
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        public List<Transform> prefabs = new List<Transform>();
        private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        private readonly List<Transform> despawned = new List<Transform>();

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot) => Spawn(prefabs.Find(prefab => prefab.name == prefabName), pos, rot);

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            Transform instance = despawned.Find(t => prefabOf[t] == prefab);
            if (instance == null)
            {
                instance = UnityEngine.Object.Instantiate(prefab);
                prefabOf[instance] = prefab;
            }
            despawned.Remove(instance);
            // rot is ignored and the instance keeps its rotation; PoolManager would apply it.
            instance.position = pos;
            instance.gameObject.SetActive(true);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
            despawned.Add(instance);
        }
    }
}
