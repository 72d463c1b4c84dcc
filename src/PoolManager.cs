using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out objects by resource name, reusing those given back with AddObjectToPool before
/// loading new ones.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager _instance;

    // Inactive objects kept for reuse, by the name they were taken with.
    private Dictionary<string, List<GameObject>> _pool = new Dictionary<string, List<GameObject>>();
    // The name each object was taken with.
    private Dictionary<GameObject, string> _names = new Dictionary<GameObject, string>();

    void Awake()
    {
        _instance = this;
    }

    public GameObject GetObjectFromPool(string name)
    {
        List<GameObject> pooled;
        if (_pool.TryGetValue(name, out pooled) && pooled.Count > 0)
        {
            GameObject reused = pooled[pooled.Count - 1];
            pooled.RemoveAt(pooled.Count - 1);
            reused.SetActive(true);
            return reused;
        }

        GameObject go = Instantiate(Resources.Load(name)) as GameObject;
        _names[go] = name;
        return go;
    }

    /// <summary>
    /// Objects that did not come from the pool are kept under their own name.
    /// </summary>
    public void AddObjectToPool(GameObject go)
    {
        go.SetActive(false);

        string name;
        if (!_names.TryGetValue(go, out name))
        {
            name = go.name;
            _names[go] = name;
        }

        List<GameObject> pooled;
        if (!_pool.TryGetValue(name, out pooled))
        {
            pooled = new List<GameObject>();
            _pool[name] = pooled;
        }
        if (!pooled.Contains(go))
        {
            pooled.Add(go);
        }
    }
}
