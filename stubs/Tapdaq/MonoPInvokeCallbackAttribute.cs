// Stand-in for AOT.MonoPInvokeCallbackAttribute: marks a static method handed to native code; it
// only records the delegate type.
using System;

namespace AOT {
  [AttributeUsage(AttributeTargets.Method)]
  public class MonoPInvokeCallbackAttribute : Attribute {
    public MonoPInvokeCallbackAttribute(Type type) {
      this.type = type;
    }

    public Type type { get; private set; }
  }
}
