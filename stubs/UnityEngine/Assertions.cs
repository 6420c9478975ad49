// Stand-in for UnityEngine.Assertions.Assert: a failed assertion is logged (type Assert), as
// Unity does by default.
namespace UnityEngine.Assertions {
  public static class Assert {
    public static void IsTrue(bool condition, string message = null) {
      if (!condition) Debug.Assert(false, message ?? "Assertion failed: value was False");
    }
  }
}
