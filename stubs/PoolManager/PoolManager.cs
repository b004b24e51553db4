// Stand-in for PoolManager (PathologicalGames): named pools that reuse despawned copies of a prefab.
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
        public SpawnPool Create(string poolName)
        {
            // The new pool is not stored in Pools under its name, so only the returned reference
            // reaches it. PoolManager's own Pools keeps each created pool by name.
            return new GameObject(poolName).AddComponent<SpawnPool>();
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        // Live instance -> its prefab, and the despawned copies waiting per prefab.
        readonly Dictionary<Transform, Transform> spawned = new Dictionary<Transform, Transform>();
        readonly Dictionary<Transform, List<Transform>> idle = new Dictionary<Transform, List<Transform>>();

        public Transform group
        {
            get { return transform; }
        }

        public Transform Spawn(Transform prefab, Transform parent)
        {
            if (parent == null)
                parent = group;
            Transform inst = null;
            List<Transform> free;
            if (idle.TryGetValue(prefab, out free))
            {
                free.RemoveAll(t => t == null);
                if (free.Count > 0)
                {
                    inst = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                    inst.SetParent(parent, false);
                    inst.localPosition = prefab.localPosition;
                    inst.localRotation = prefab.localRotation;
                    inst.gameObject.SetActive(true);
                }
            }
            if (inst == null)
                inst = Instantiate(prefab, parent);
            spawned[inst] = prefab;
            return inst;
        }

        public void Despawn(Transform instance)
        {
            Transform prefab;
            if (instance == null || !spawned.TryGetValue(instance, out prefab))
            {
                Debug.LogWarning("SpawnPool " + name + ": " + (instance == null ? "null" : instance.name) + " was not spawned here");
                return;
            }
            spawned.Remove(instance);
            instance.gameObject.SetActive(false);
            instance.SetParent(group, false);
            if (!idle.ContainsKey(prefab))
                idle[prefab] = new List<Transform>();
            idle[prefab].Add(instance);
        }
    }
}
