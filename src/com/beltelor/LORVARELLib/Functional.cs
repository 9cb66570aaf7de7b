/*
 * Small immutable value types: Option is None when its flag is false, which is what new
 * Option<A>() and default give; Either keeps both slots and isLeft says which one counts. F builds
 * them, and Unit is a one-instance placeholder.
 */
using System;
using System.Collections.Generic;

namespace com.beltelor.LORVARELLib.Functional {
  public struct Option<A> {
    readonly bool isSome;
    readonly A value;

    /// <summary>
    /// Always a Some, even for null, unlike F.opt.
    /// </summary>
    public Option(A value) {
      isSome = true;
      this.value = value;
    }

    /// <summary>
    /// f runs only for Some; None stays None.
    /// </summary>
    public Option<B> map<B>(Func<A, B> f) => isSome ? new Option<B>(f(value)) : new Option<B>();
    public A getOrElse(A orElse) => isSome ? value : orElse;

    /// <summary>
    /// Lets foreach run its body once for Some and not at all for None.
    /// </summary>
    public IEnumerator<A> GetEnumerator() {
      if (isSome) yield return value;
    }

    public override string ToString() => isSome ? $"Some({value})" : "None";
  }

  public struct Either<A, B> {
    public readonly bool isLeft;
    readonly A left;
    readonly B right;

    internal Either(bool isLeft, A left, B right) {
      this.isLeft = isLeft;
      this.left = left;
      this.right = right;
    }

    public bool isRight => !isLeft;
    public C fold<C>(Func<A, C> onLeft, Func<B, C> onRight) => isLeft ? onLeft(left) : onRight(right);
    public A __unsafeGetLeft => isLeft ? left : throw new InvalidOperationException($"Right({right}) has no left");
  }

  public struct Tpl<A, B> {
    public readonly A _1;
    public readonly B _2;

    public Tpl(A _1, B _2) {
      this._1 = _1;
      this._2 = _2;
    }

    public override string ToString() => $"({_1}, {_2})";
  }

  public sealed class Unit {
    public static readonly Unit instance = new Unit();
    Unit() {}
  }

  public static class F {
    /// None for null.
    public static Option<A> opt<A>(A a) => a == null ? new Option<A>() : new Option<A>(a);
    public static Option<A> some<A>(A a) => new Option<A>(a);
    public static Option<A> none<A>() => new Option<A>();
    public static Either<A, B> left<A, B>(A a) => new Either<A, B>(true, a, default);
    /// <summary>
    /// The unused slot holds default; only fold and __unsafeGetLeft read the stored values.
    /// </summary>
    public static Either<A, B> right<A, B>(B b) => new Either<A, B>(false, default, b);
    public static Tpl<A, B> t<A, B>(A a, B b) => new Tpl<A, B>(a, b);
  }

  public static class OptionExts {
    public static Option<A> some<A>(this A a) => F.some(a);
  }
}
