// Stand-in for Cartoon FX's CFX_SpawnSystem: pools instances of effect prefabs, reusing inactive ones.
using System.Collections.Generic;
using UnityEngine;

public class CFX_SpawnSystem : MonoBehaviour
{
    private static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    public static GameObject GetNextObject(GameObject sourceObj, bool activateObject = true)
    {
        // Creates pools on demand; real CFX_SpawnSystem returns null for prefabs not preloaded.
        if (!pools.TryGetValue(sourceObj, out List<GameObject> pool))
        {
            pools[sourceObj] = pool = new List<GameObject>();
        }
        GameObject instance = pool.Find(o => !o.activeSelf);
        if (instance == null)
        {
            instance = Instantiate(sourceObj);
            pool.Add(instance);
        }
        instance.SetActive(activateObject);
        return instance;
    }
}
