// Stand-in for UnityEngine.Screen: a fixed portrait phone screen, 1080 by 1920 pixels unless the
// host or a test sets another size with the own set_size.
namespace UnityEngine {
  public static class Screen {
    static int width_value = 1080;
    static int height_value = 1920;

    public static int width { get { return width_value; } }
    public static int height { get { return height_value; } }

    public static void set_size(int width, int height) {
      width_value = width;
      height_value = height;
    }

    internal static void reset() {
      width_value = 1080;
      height_value = 1920;
    }
  }
}
