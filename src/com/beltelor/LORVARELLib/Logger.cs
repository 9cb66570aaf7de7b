/*
 * Prints debug messages to standard output with a [DEBUG] prefix.
 */
using System;

namespace com.beltelor.LORVARELLib.Logger {
  public static class Log {
    public static bool isDebug = true;

    public static void rdebug(string msg, UnityEngine.Object context = null) => Console.WriteLine($"[DEBUG] {msg}");
  }
}
