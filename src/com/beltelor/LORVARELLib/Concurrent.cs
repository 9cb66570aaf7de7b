/*
 * Future<A> holds one value set by complete: callbacks added before that wait in a list and run
 * when it comes, and later ones run at once. flatMap and zip make a new future and complete it
 * from inside such callbacks, so a chain resolves as its sources do. ASync runs an action after a
 * delay as a coroutine on a given MonoBehaviour and records that owner in a weak table, so stop
 * can find where to stop it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace com.beltelor.LORVARELLib.Concurrent {
  public static class Future {
    public static Future<A> successful<A>(A a) {
      var future = new Future<A>();
      future.complete(a);
      return future;
    }
  }

  /// Completes once; callbacks run on completion, or at once when it has completed.
  public class Future<A> {
    readonly List<Action<A>> callbacks = new List<Action<A>>();
    bool completed;
    A value;

    internal void complete(A a) {
      // completed is set before the callbacks run, so a callback that calls onComplete on this
      // future runs at once instead of adding to the list being iterated.
      completed = true;
      value = a;
      callbacks.ForEach(f => f(a));
    }

    void onComplete(Action<A> f) {
      if (completed) f(value);
      else callbacks.Add(f);
    }

    public Future<B> flatMap<B>(Func<A, Future<B>> f) {
      var result = new Future<B>();
      onComplete(a => f(a).onComplete(result.complete));
      return result;
    }

    public Future<C> zip<B, C>(Future<B> other, Func<A, B, C> f) {
      var result = new Future<C>();
      onComplete(a => other.onComplete(b => result.complete(f(a, b))));
      return result;
    }
  }

  public static class ASync {
    static readonly ConditionalWeakTable<Coroutine, MonoBehaviour> owners = new ConditionalWeakTable<Coroutine, MonoBehaviour>();

    /// Runs act once, after seconds of game time.
    public static Coroutine WithDelay(float seconds, Action act, MonoBehaviour behaviour) {
      var coroutine = behaviour.StartCoroutine(delay(seconds, act));
      owners.Add(coroutine, behaviour);
      return coroutine;
    }

    static IEnumerator delay(float seconds, Action act) {
      // Time is checked after each frame: with 0.05 s and frames of 0.02 s the count goes 0.03,
      // 0.01, -0.01, so act runs on the third frame; 0 or less runs act on the first step.
      while (seconds > 0) {
        yield return null;
        seconds -= Time.deltaTime;
      }
      act();
    }

    public static void stop(this Coroutine coroutine) {
      if (owners.TryGetValue(coroutine, out var behaviour)) behaviour.StopCoroutine(coroutine);
    }
  }
}
