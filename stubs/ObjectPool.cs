// Replacement for the object pool extensions (our own small code): Spawn reuses a recycled copy
// of the prefab or clones it, places it and activates it; Recycle deactivates it for reuse.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    static readonly Dictionary<Component, Stack<Component>> pools = new Dictionary<Component, Stack<Component>>();
    static readonly Dictionary<Component, Component> prefabOf = new Dictionary<Component, Component>();

    public static void CreatePool<T>(this T prefab) where T : Component
    {
        if (!pools.ContainsKey(prefab)) pools[prefab] = new Stack<Component>();
    }

    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        T copy = pools.TryGetValue(prefab, out Stack<Component> pool) && pool.Count > 0 ? (T)pool.Pop() : Object.Instantiate(prefab);
        if (pool != null) prefabOf[copy] = prefab;
        copy.transform.position = position;
        copy.gameObject.SetActive(true);
        return copy;
    }

    // A copy from no pool is destroyed.
    public static void Recycle<T>(this T copy) where T : Component
    {
        if (prefabOf.TryGetValue(copy, out Component prefab) && !prefab.destroyed)
        {
            copy.gameObject.SetActive(false);
            pools[prefab].Push(copy);
        }
        else
            Object.Destroy(copy);
    }
}
