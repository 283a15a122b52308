// Stand-in for the object-pool script (ObjectPool, ObjectPoolExtensions): real pooling of prefab clones.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    // Inactive clones ready to be spawned, per prefab object.
    static readonly Dictionary<GameObject, List<GameObject>> pools =
        new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);

    // The prefab object of every clone a pool made.
    static readonly Dictionary<GameObject, GameObject> prefabOf =
        new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

    public static void CreatePool<T>(T prefab) where T : Component
    {
        CreatePool(prefab, 0);
    }

    public static void CreatePool<T>(T prefab, int initialPoolSize) where T : Component
    {
        DropDeadEntries();
        GameObject key = prefab.gameObject;
        if (pools.ContainsKey(key))
        {
            return;
        }
        List<GameObject> pooled = new List<GameObject>();
        pools.Add(key, pooled);
        for (int i = 0; i < initialPoolSize; i++)
        {
            GameObject clone = (GameObject)Object.Instantiate(key);
            prefabOf[clone] = key;
            clone.SetActive(false);
            pooled.Add(clone);
        }
    }

    public static T Spawn<T>(T prefab, Vector3 position) where T : Component
    {
        return Spawn(prefab, position, prefab.transform.rotation);
    }

    public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        DropDeadEntries();
        GameObject key = prefab.gameObject;
        GameObject obj;
        List<GameObject> pooled;
        if (!pools.TryGetValue(key, out pooled))
        {
            obj = (GameObject)Object.Instantiate(key, position, rotation);
            return obj.GetComponent<T>();
        }
        obj = null;
        while (obj == null && pooled.Count > 0)
        {
            GameObject candidate = pooled[0];
            pooled.RemoveAt(0);
            if (candidate != null && !candidate.activeSelf)
            {
                obj = candidate;
            }
        }
        if (obj == null)
        {
            obj = (GameObject)Object.Instantiate(key, position, rotation);
            prefabOf[obj] = key;
        }
        else
        {
            // Placed before activation, so OnEnable sees where it is.
            obj.transform.position = position;
            obj.transform.rotation = rotation;
        }
        obj.SetActive(true);
        return obj.GetComponent<T>();
    }

    public static void Recycle<T>(T obj) where T : Component
    {
        GameObject go = obj.gameObject;
        GameObject key;
        List<GameObject> pooled;
        if (prefabOf.TryGetValue(go, out key) && key != null && pools.TryGetValue(key, out pooled))
        {
            go.SetActive(false);
            if (!pooled.Exists(x => ReferenceEquals(x, go)))
            {
                pooled.Add(go);
            }
        }
        else
        {
            Object.Destroy(go);
        }
    }

    // Drops pools whose prefab was destroyed and the records of destroyed clones.
    static void DropDeadEntries()
    {
        List<GameObject> dead = new List<GameObject>();
        foreach (GameObject key in pools.Keys)
        {
            if (key == null)
            {
                dead.Add(key);
            }
        }
        foreach (GameObject key in dead)
        {
            pools.Remove(key);
        }
        dead.Clear();
        foreach (KeyValuePair<GameObject, GameObject> entry in prefabOf)
        {
            if (entry.Key == null || entry.Value == null)
            {
                dead.Add(entry.Key);
            }
        }
        foreach (GameObject clone in dead)
        {
            prefabOf.Remove(clone);
        }
    }
}

public static class ObjectPoolExtensions
{
    public static void CreatePool<T>(this T prefab) where T : Component
    {
        ObjectPool.CreatePool(prefab);
    }

    public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        return ObjectPool.Spawn(prefab, position, rotation);
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        ObjectPool.Recycle(obj);
    }
}
