/*
 * Reuses GameObjects per prefab. Spawn pops an inactive instance of the prefab or instantiates a
 * new one under the pool. Despawn deactivates an instance and pushes it onto its prefab's stack.
 * Instances are recorded against their prefab when created, so only objects made by Spawn can be
 * despawned.
 */
using System.Collections.Generic;
using Game.Code.Utilities;
using UnityEngine;

namespace Game.Code.Pool
{
    public class ObjectPool : ProtectTheCarSingleton<ObjectPool>
    {
        /// <summary>
        /// Maps each created instance back to the prefab it came from.
        /// </summary>
        private readonly Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();
        /// <summary>
        /// Stacks of inactive instances, keyed by prefab; each stack is created on the first
        /// despawn of that prefab.
        /// </summary>
        private readonly Dictionary<GameObject, Stack<GameObject>> despawned = new Dictionary<GameObject, Stack<GameObject>>();

        public T Spawn<T>(GameObject prefab) where T : Object
        {
            GameObject instance;

            if (despawned.TryGetValue(prefab, out var instances) && instances.Count > 0)
            {
                instance = instances.Pop();
            }
            else
            {
                instance = Instantiate(prefab, transform);
                prefabs.Add(instance, prefab);
            }
            instance.SetActive(true);

            // Every IPoolObject on the root object is refreshed, for both new and reused
            // instances.
            foreach (var poolObject in instance.GetComponents<IPoolObject>())
            {
                poolObject.Refresh();
            }

            // Returns the GameObject itself when T is GameObject; otherwise returns the T
            // component on the root.
            return typeof(T) == typeof(GameObject) ? instance as T : instance.GetComponent<T>();
        }

        public void Despawn(GameObject instance)
        {
            instance.SetActive(false);

            var prefab = prefabs[instance];
            if (despawned.ContainsKey(prefab) == false)
            {
                despawned.Add(prefab, new Stack<GameObject>());
            }
            despawned[prefab].Push(instance);
        }
    }
}
