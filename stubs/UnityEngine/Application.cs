// Stand-in for UnityEngine.Application, RuntimePlatform and Handheld: version "1.0" on Android.
// Own: override_persistent_data_path changes what the game reads (default: a folder under the
// system temp dir); last_opened_url holds the last URL passed to OpenURL (which is also logged);
// Handheld.vibrations counts Vibrate calls.
using System;
using System.IO;

namespace UnityEngine {
  public enum RuntimePlatform {
    OSXEditor = 0,
    OSXPlayer = 1,
    WindowsPlayer = 2,
    WindowsEditor = 7,
    IPhonePlayer = 8,
    Android = 11,
    LinuxPlayer = 13,
    LinuxEditor = 16
  }

  public static class Application {
    static string version_value;
    static string identifier_value;
    static RuntimePlatform platform_value;
    static string persistent_path;
    public static string last_opened_url;

    static Application() {
      reset();
    }

    internal static void reset() {
      version_value = "1.0";
      identifier_value = "com.example.cardgame";
      platform_value = RuntimePlatform.Android;
      persistent_path = Path.Combine(Path.GetTempPath(), "unity_stand_in_data");
      last_opened_url = null;
      Handheld.vibrations = 0;
      targetFrameRate = -1;
    }

    public static string version { get { return version_value; } }
    public static string identifier { get { return identifier_value; } }
    public static RuntimePlatform platform { get { return platform_value; } }
    public static int targetFrameRate { get; set; }

    public static string persistentDataPath {
      get {
        Directory.CreateDirectory(persistent_path);
        return persistent_path;
      }
    }

    public static string streamingAssetsPath {
      get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
    }

    public static void OpenURL(string url) {
      last_opened_url = url;
      Debug.Log("Application.OpenURL: " + url);
    }

    public static void override_persistent_data_path(string path) { persistent_path = path; }
  }

  public static class Handheld {
    public static int vibrations;

    public static void Vibrate() {
      vibrations++;
    }
  }
}
