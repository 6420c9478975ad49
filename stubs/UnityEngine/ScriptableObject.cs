// Stand-in for UnityEngine.ScriptableObject: a data asset, made with CreateInstance; Instantiate
// copies its fields into a new instance.
using System;

namespace UnityEngine {
  public class ScriptableObject : Object {
    public static T CreateInstance<T>() where T : ScriptableObject {
      return (T)CreateInstance(typeof(T));
    }

    public static ScriptableObject CreateInstance(Type type) {
      ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
      so.name = "";
      return so;
    }
  }
}
