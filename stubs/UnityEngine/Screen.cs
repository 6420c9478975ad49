// Stand-in for UnityEngine.Screen: a fixed portrait phone screen, 1080 by 1920 pixels.
namespace UnityEngine {
  public static class Screen {
    static int width_value = 1080;
    static int height_value = 1920;

    public static int width { get { return width_value; } }
    public static int height { get { return height_value; } }

    internal static void reset() {
      width_value = 1080;
      height_value = 1920;
    }
  }
}
