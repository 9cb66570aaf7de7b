/*
 * Subscription runs its action on the first Dispose only; DisposableTracker disposes all tracked
 * items in order, then forgets them.
 */
using System;
using System.Collections.Generic;

namespace com.beltelor.LORVARELLib.dispose {
  public class Subscription : IDisposable {
    Action onDispose;

    public Subscription(Action onDispose) { this.onDispose = onDispose; }

    public void Dispose() {
      onDispose?.Invoke();
      // Cleared so a second Dispose does nothing.
      onDispose = null;
    }
  }

  public class DisposableTracker : IDisposable {
    readonly List<IDisposable> tracked = new List<IDisposable>();

    public void track(IDisposable disposable) => tracked.Add(disposable);

    public void Dispose() {
      tracked.ForEach(d => d.Dispose());
      tracked.Clear();
    }
  }
}
