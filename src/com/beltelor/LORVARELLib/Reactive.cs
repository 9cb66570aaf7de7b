/*
 * Push-based streams on IObservable: Subject sends each pushed value to its current observers, and
 * RxRef keeps a value, gives it to each new subscriber and then forwards only changes through an
 * inner Subject. The operators wrap a source in Observable, whose function runs once per
 * Subscribe, so each subscriber gets its own subscription to the source and disposing it ends that
 * chain. Observer adapts a plain Action, and errors and completion are ignored throughout.
 */
using System;
using System.Collections.Generic;
using com.beltelor.LORVARELLib.dispose;
using com.beltelor.LORVARELLib.Functional;

namespace com.beltelor.LORVARELLib.Reactive {
  public class Subject<A> : IObservable<A>, IObserver<A> {
    readonly List<IObserver<A>> observers = new List<IObserver<A>>();

    public IDisposable Subscribe(IObserver<A> observer) {
      observers.Add(observer);
      // Remove takes the first match, so an observer added twice needs two disposals to stop.
      return new Subscription(() => observers.Remove(observer));
    }

    public void push(A a) {
      // Iterates a copy, so observers added or removed during OnNext take effect from the next
      // push.
      foreach (var o in observers.ToArray()) o.OnNext(a);
    }

    public void OnNext(A a) => push(a);
    public void OnError(Exception error) {}
    public void OnCompleted() {}
  }

  /// Subscribing gives the current value first.
  public interface IRxVal<A> : IObservable<A> {
    A value { get; }
  }

  public interface IRxRef<A> : IRxVal<A> {
    new A value { get; set; }
  }

  /// Emits only when the value changes.
  public class RxRef<A> : IRxRef<A> {
    readonly Subject<A> changed = new Subject<A>();
    A current;

    public RxRef(A value) { current = value; }

    public A value {
      get => current;
      set {
        // Equal values are dropped: setting 3 over 3 pushes nothing.
        if (EqualityComparer<A>.Default.Equals(current, value)) return;
        current = value;
        changed.push(value);
      }
    }

    public IDisposable Subscribe(IObserver<A> observer) {
      observer.OnNext(current);
      return changed.Subscribe(observer);
    }
  }

  public static class RxRef {
    public static IRxRef<A> a<A>(A value) => new RxRef<A>(value);
  }

  public static class RxVal {
    public static IRxVal<A> a<A>(A value) => new RxRef<A>(value);
  }

  class Observable<A> : IObservable<A> {
    readonly Func<IObserver<A>, IDisposable> onSubscribe;
    public Observable(Func<IObserver<A>, IDisposable> onSubscribe) { this.onSubscribe = onSubscribe; }
    public IDisposable Subscribe(IObserver<A> observer) => onSubscribe(observer);
  }

  class Observer<A> : IObserver<A> {
    readonly Action<A> onNext;
    public Observer(Action<A> onNext) { this.onNext = onNext; }
    public void OnNext(A a) => onNext(a);
    public void OnError(Exception error) {}
    public void OnCompleted() {}
  }

  public static class ObservableExts {
    public static IDisposable subscribe<A>(this IObservable<A> o, Action<A> onNext) => o.Subscribe(new Observer<A>(onNext));

    public static IObservable<B> map<A, B>(this IObservable<A> o, Func<A, B> f) =>
      new Observable<B>(obs => o.subscribe(a => obs.OnNext(f(a))));

    public static IObservable<A> filter<A>(this IObservable<A> o, Func<A, bool> predicate) =>
      new Observable<A>(obs => o.subscribe(a => { if (predicate(a)) obs.OnNext(a); }));

    public static IObservable<A> join<A>(this IObservable<A> o, IObservable<A> other) =>
      new Observable<A>(obs => {
        var tracker = new DisposableTracker();
        // Both sources feed obs; disposing the returned tracker ends both.
        tracker.track(o.Subscribe(obs));
        tracker.track(other.Subscribe(obs));
        return tracker;
      });

    public static IRxVal<A> toRxVal<A>(this IObservable<A> o, A initial) {
      var rx = RxRef.a(initial);
      // From an IRxVal source the current value arrives at once and replaces initial.
      o.subscribe(a => rx.value = a);
      return rx;
    }

    /// (old, new) on each change.
    public static IObservable<Tpl<A, A>> changes<A>(this IRxVal<A> rx) =>
      new Observable<Tpl<A, A>>(obs => {
        // last starts as the value at subscribe time, which subscribing replays at once, so
        // nothing is emitted until a different value comes: a value of 1 then set to 3 gives (1,
        // 3).
        var last = rx.value;
        return rx.subscribe(a => {
          if (!EqualityComparer<A>.Default.Equals(last, a)) obs.OnNext(F.t(last, a));
          last = a;
        });
      });

    /// Acts only while owner lives.
    public static IDisposable subscribeWhileAlive<A>(this IObservable<A> o, UnityEngine.Object owner, Action<A> act) =>
      o.subscribe(a => { if (owner) act(a); });
  }
}
