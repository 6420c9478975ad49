/*
 * Stores values of any type under string keys, and Set overwrites. Get<T> throws on a missing key
 * or a wrong type, while the overload with a default covers only a missing key.
 */
using System.Collections.Generic;
using UnityEngine;

public class Blackboard : MonoBehaviour {

  Dictionary<string, object> objs = new Dictionary<string, object>();

  public void Set<T>(string key, T val) {
    objs[key] = val;
  }

  public void Unset(string key) {
    objs.Remove(key);
  }

  public T Get<T>(string key) {
    return (T)objs[key];
  }

  public T Get<T>(string key, T default_value) {
    if (objs.ContainsKey(key)) {
      return Get<T>(key);
    } else {
      return default_value;
    }
  }

  public bool Has(string key) {
    return objs.ContainsKey(key);
  }

}
