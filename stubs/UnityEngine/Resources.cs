// Stand-in for UnityEngine.Resources: Load returns the asset the host registered under that path
// (own register, with a builder called on the first Load; the built asset is kept, and built
// again if it was destroyed). Unknown paths give null, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine {
  public static class Resources {
    static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
    static readonly Dictionary<string, Func<Object>> builders = new Dictionary<string, Func<Object>>();

    public static void register(string path, Func<Object> build) {
      assets.Remove(path);
      builders[path] = build;
    }

    public static Object Load(string path) {
      Object asset;
      if (assets.TryGetValue(path, out asset) && asset != null) return asset;
      Func<Object> build;
      if (builders.TryGetValue(path, out build)) {
        asset = build();
        assets[path] = asset;
        return asset;
      }
      return null;
    }

    internal static void reset() {
      assets.Clear();
      builders.Clear();
    }
  }
}
