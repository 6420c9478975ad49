// Stand-in for UnityEngine.SceneManagement: scenes are builders the host registers by name (own
// register_scene). LoadSceneAsync returns an AsyncOperation whose progress rises to 0.9 over the
// own load_seconds of frame time; then the scene is built (after the current scene's objects are
// destroyed, for LoadSceneMode.Single) and the operation is done.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
  public enum LoadSceneMode {
    Single = 0,
    Additive = 1
  }

  public static class SceneManager {
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static float load_seconds = 0.5f;

    public static void register_scene(string name, Action build) {
      scenes[name] = build;
    }

    public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) {
      Action build;
      if (sceneName == null || !scenes.TryGetValue(sceneName, out build)) {
        Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered");
        return null;
      }
      SceneLoad op = new SceneLoad(build, mode, load_seconds);
      EngineLoop.operations.Add(op);
      return op;
    }

    internal static void reset() {
      scenes.Clear();
      load_seconds = 0.5f;
    }

    sealed class SceneLoad : AsyncOperation {
      readonly Action build;
      readonly LoadSceneMode mode;
      readonly float seconds;
      float elapsed;

      internal SceneLoad(Action build, LoadSceneMode mode, float seconds) {
        this.build = build;
        this.mode = mode;
        this.seconds = seconds;
      }

      protected internal override void tick() {
        if (isDone) return;
        elapsed += Time.unscaledDeltaTime;
        if (elapsed < seconds) {
          report_progress(0.9f * elapsed / seconds);
          return;
        }
        report_progress(0.9f);
        if (!allowSceneActivation) return;
        if (mode == LoadSceneMode.Single) {
          foreach (GameObject go in EngineLoop.roots.ToArray()) {
            if (!go.is_destroyed && !go.is_prefab) EngineLoop.destroy_now(go);
          }
        }
        try {
          build();
        } finally {
          mark_done();
        }
      }
    }
  }
}
