using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses despawned copies of a prefab instead of instantiating new ones.
/// </summary>
public class SmartPool : MonoSingleton<SmartPool>
{
    private Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    private List<GameObject> despawned = new List<GameObject>();

    public GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject go = despawned.Find(item => prefabOf[item] == prefab);
        if (go != null)
        {
            despawned.Remove(go);
        }
        else
        {
            go = Instantiate(prefab, position, rotation);
            prefabOf[go] = prefab;
        }
        go.transform.position = position;
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// An object the pool did not make is only deactivated.
    /// </summary>
    public void Despawn(GameObject go)
    {
        go.SetActive(false);
        if (prefabOf.ContainsKey(go) && !despawned.Contains(go))
        {
            despawned.Add(go);
        }
    }
}
