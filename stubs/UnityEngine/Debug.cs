// Stand-in for UnityEngine.Debug: writes log lines plainly (Log to standard output, warnings,
// errors and exceptions to standard error). Own: silent mutes the writing; on_log is raised for
// every message (type, text) even when silent, so tests and the host can watch the log.
using System;

namespace UnityEngine {
  public enum LogType {
    Error = 0,
    Assert = 1,
    Warning = 2,
    Log = 3,
    Exception = 4
  }

  public class UnityException : Exception {
    public UnityException(string message) : base(message) {
    }
  }

  public static class Debug {
    public static bool silent;
    public static event Action<LogType, string> on_log;

    static void write(LogType type, string text) {
      if (on_log != null) on_log(type, text);
      if (silent) return;
      if (type == LogType.Log) Console.Out.WriteLine(text);
      else Console.Error.WriteLine(type + ": " + text);
    }

    static string text_of(object message) {
      return message == null ? "Null" : message.ToString();
    }

    public static void Log(object message) { write(LogType.Log, text_of(message)); }
    public static void LogWarning(object message) { write(LogType.Warning, text_of(message)); }
    public static void LogError(object message) { write(LogType.Error, text_of(message)); }

    public static void LogException(Exception exception) {
      write(LogType.Exception, exception == null ? "Null" : exception.ToString());
    }
  }
}
