// Stand-in for TrashMan, the pooling plug-in (not to be had here): a pool of instances by prefab name.
using System.Collections.Generic;
using UnityEngine;

public static class TrashMan
{
    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    static readonly Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

    // The host hands the prefabs over, as the plug-in's inspector would.
    public static void AddPrefab(GameObject prefab)
    {
        Engine.MakeAsset(prefab);
        prefabs[prefab.name] = prefab;
        pools[prefab.name] = new List<GameObject>();
    }

    public static IEnumerable<string> names
    {
        get { return prefabs.Keys; }
    }

    public static GameObject spawn(string name, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion))
    {
        if (!prefabs.TryGetValue(name, out GameObject prefab))
        {
            Debug.LogWarning("TrashMan has no prefab " + name);
            return null;
        }
        List<GameObject> pool = pools[name];
        pool.RemoveAll(go => go == null);
        GameObject instance = pool.Find(go => !go.activeSelf);
        if (instance == null)
        {
            instance = (GameObject)Engine.Clone(prefab, prefab, position, rotation);
            pool.Add(instance);
        }
        else
        {
            instance.transform.position = position;
            instance.transform.rotation = rotation;
            instance.SetActive(true);
        }
        instance.name = name;
        return instance;
    }

    public static void despawn(GameObject go)
    {
        go.SetActive(false);
    }
}
