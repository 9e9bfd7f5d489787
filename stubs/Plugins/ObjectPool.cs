// Stand-in for the object pool extension methods (Spawn/Recycle): pooled clones are deactivated on
// Recycle and reused by the next Spawn of the same prefab.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    private static readonly Dictionary<GameObject, List<GameObject>> s_free = new Dictionary<GameObject, List<GameObject>>();
    private static readonly Dictionary<GameObject, GameObject> s_prefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(this GameObject prefab, Transform parent)
    {
        if (s_free.TryGetValue(prefab, out var free))
        {
            free.RemoveAll(o => o == null);
            if (free.Count > 0)
            {
                GameObject obj = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
                obj.transform.SetParent(parent, false);
                obj.transform.localPosition = prefab.transform.localPosition;
                obj.transform.localScale = prefab.transform.localScale;
                obj.SetActive(true);
                return obj;
            }
        }
        GameObject clone = Object.Instantiate(prefab, parent);
        clone.SetActive(true);
        s_prefabOf[clone] = prefab;
        return clone;
    }

    public static void Recycle<T>(this T obj) where T : Object
    {
        GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
        if (go == null) return;
        if (!s_prefabOf.TryGetValue(go, out var prefab))
        {
            Object.Destroy(go);
            return;
        }
        go.SetActive(false);
        if (!s_free.TryGetValue(prefab, out var free)) s_free[prefab] = free = new List<GameObject>();
        if (!free.Contains(go)) free.Add(go);
    }
}
