// Stand-in for the Lean Pool library's LeanPool: one pool per prefab; Spawn hands out a
// despawned clone of that prefab if there is one, else a new clone, and Despawn puts a clone
// back (detached and inactive) for reuse. Pools are emptied when the engine loop is reset.
using System.Collections.Generic;
using UnityEngine;

namespace Lean {
  public class LeanPool {
    // Every clone currently spawned, mapped to the pool it came from.
    public static Dictionary<GameObject, LeanPool> AllLinks = new Dictionary<GameObject, LeanPool>();

    static readonly Dictionary<GameObject, LeanPool> pools_by_prefab = new Dictionary<GameObject, LeanPool>();

    public GameObject Prefab;
    readonly List<GameObject> despawned = new List<GameObject>();

    static LeanPool() {
      EngineLoop.on_reset += () => {
        AllLinks.Clear();
        pools_by_prefab.Clear();
      };
    }

    LeanPool(GameObject prefab) {
      Prefab = prefab;
    }

    public static GameObject Spawn(GameObject prefab) {
      return Spawn(prefab, Vector3.zero, Quaternion.identity, null);
    }

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent = null) {
      if (prefab == null) {
        Debug.LogError("LeanPool.Spawn: prefab is null");
        return null;
      }
      prune_dead_links();
      LeanPool pool;
      if (!pools_by_prefab.TryGetValue(prefab, out pool)) {
        pool = new LeanPool(prefab);
        pools_by_prefab[prefab] = pool;
      }
      var clone = pool.take_despawned();
      if (clone == null) {
        clone = Object.Instantiate(prefab);
      }
      clone.transform.SetParent(parent, false);
      clone.transform.position = position;
      clone.transform.rotation = rotation;
      AllLinks[clone] = pool;
      clone.SetActive(true);
      clone.SendMessage("OnSpawn", SendMessageOptions.DontRequireReceiver);
      return clone;
    }

    public static void Despawn(Component clone) {
      if (clone != null) Despawn(clone.gameObject);
    }

    // A clone this pool did not spawn (or already took back) is destroyed instead.
    public static void Despawn(GameObject clone) {
      if (clone == null) return;
      LeanPool pool;
      if (!AllLinks.TryGetValue(clone, out pool)) {
        if (!is_despawned(clone)) Object.Destroy(clone);
        return;
      }
      AllLinks.Remove(clone);
      clone.SendMessage("OnDespawn", SendMessageOptions.DontRequireReceiver);
      clone.SetActive(false);
      clone.transform.SetParent(null, false);
      pool.despawned.Add(clone);
    }

    GameObject take_despawned() {
      while (despawned.Count > 0) {
        var go = despawned[despawned.Count - 1];
        despawned.RemoveAt(despawned.Count - 1);
        if (go != null) return go;
      }
      return null;
    }

    static bool is_despawned(GameObject go) {
      foreach (var pool in pools_by_prefab.Values) {
        if (pool.despawned.Contains(go)) return true;
      }
      return false;
    }

    static void prune_dead_links() {
      List<GameObject> dead = null;
      foreach (var go in AllLinks.Keys) {
        if (go == null) (dead ??= new List<GameObject>()).Add(go);
      }
      if (dead != null) foreach (var go in dead) AllLinks.Remove(go);
    }
  }
}
