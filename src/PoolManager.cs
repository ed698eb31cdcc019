/*
 * Pools inactive instances of prefabs, keyed by the prefab object itself. On the first request for
 * a prefab, GetPoolItem builds a pool of four and then hands out the first stored item.
 * PlaceInPool deactivates an instance and appends it to its prefab's list. Every instance is
 * linked to the player and environment spawner held by the GameManager on the main camera. The
 * prefab must therefore carry an EnvironmentDistanceSpawn component.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager 
{
    /// <summary>
    /// Pool size used when none is given and for pools made on demand.
    /// </summary>
    const int INITIAL_POOL_SIZE = 4;
    private Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    /// <summary>
    /// Takes the first pooled item; if the list is empty, a fresh instance is made and wired as
    /// CreatePool does, and never added to the list.
    /// </summary>
    public GameObject GetPoolItem(GameObject prefab)
    {
        if (pools.ContainsKey(prefab))
        {
            List<GameObject> list = pools[prefab];
            // An empty list does not stop the caller, so the number of live objects can grow past
            // the initial size.
            if (list.Count > 0)
            {
                GameObject item = list[0];
                item.SetActive(true);
                list.RemoveAt(0);
                return item;
            }
            else
            {
                // increase the pool
                GameObject item = (GameObject) Object.Instantiate(prefab);
                item.GetComponent<EnvironmentDistanceSpawn>().player = Camera.main.GetComponent<GameManager>().player;
                item.GetComponent<EnvironmentDistanceSpawn>().environmentSpawner = Camera.main.GetComponent<GameManager>().environmentSpawnerObject;
                return item;
            }
        }
        else
        {
            // a un pool do not exists, lets create it and return the pool item for the moment
            CreatePool(prefab, PoolManager.INITIAL_POOL_SIZE);
            // Recursion stops after one step, because CreatePool has just added the key with four
            // items and the second call takes the first branch.
            return GetPoolItem(prefab);
        }
    }

    public void PlaceInPool(GameObject prefab, GameObject instance)
    {
        // An instance whose prefab has no pool is left active and is not stored.
        if(pools.ContainsKey(prefab))
        {
            instance.SetActive(false);
            pools[prefab].Add(instance);
        }
        else
        {

        }
    }
    public void CreatePool(GameObject prefab, int initialPoolSize = INITIAL_POOL_SIZE)
    {
        // Calling again for a known prefab leaves its pool untouched, whatever size is passed.
        if (!pools.ContainsKey(prefab))
        {
            List<GameObject> poolList = new List<GameObject>(initialPoolSize);

            for (int i = 0; i < initialPoolSize; i++)
            {
                GameObject item = (GameObject)Object.Instantiate(prefab);
                // Only references the prefab left unset are filled here, unlike the empty-list
                // branch of GetPoolItem, which always overwrites them.
                if (item.GetComponent<EnvironmentDistanceSpawn>().player == null)
                {
                    item.GetComponent<EnvironmentDistanceSpawn>().player = Camera.main.GetComponent<GameManager>().player;
                }
                if (item.GetComponent<EnvironmentDistanceSpawn>().environmentSpawner == null)
                {
                    item.GetComponent<EnvironmentDistanceSpawn>().environmentSpawner = Camera.main.GetComponent<GameManager>().environmentSpawnerObject;
                }
                poolList.Add(item);
                item.SetActive(false);
            }
            pools.Add(prefab, poolList);
        }
    }
}
