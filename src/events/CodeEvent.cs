/*
 * Serializable actions run through invoke; an array of them runs in order.
 */
using System;

namespace Code.events {
  [Serializable]
  public abstract class CodeEvent {
    public abstract void invoke();
  }

  public static class CodeEventExts {
    public static void invoke(this CodeEvent[] events) {
      foreach (var e in events) e.invoke();
    }
  }
}
