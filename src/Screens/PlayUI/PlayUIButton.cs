/*
 * Merges touch zones and polled input actions into one button's down, up and click streams. The
 * constructor makes sure each zone has a UIDownUp and subscribes to it. It then starts a coroutine
 * on the owner that polls the actions every frame for press and release edges.
 */
using System;
using System.Collections;
using System.Linq;
using Assets.Code.Sounds;
using com.beltelor.LORVARELLib.Components;
using com.beltelor.LORVARELLib.Extensions;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Reactive;
using InControl;
using UnityEngine;

namespace Assets.Code.Screens.PlayUI {
  /// A button pressed by touching one of its zones or by one of its actions. A press while
  /// isActive() gives onDown and onClick, a release gives onUp.
  public class PlayUIButton {
    readonly Subject<Unit> _onDown = new Subject<Unit>(), _onUp = new Subject<Unit>(), _onClick = new Subject<Unit>();
    public IObservable<Unit> onDown => _onDown;
    public IObservable<Unit> onUp => _onUp;
    public IObservable<Unit> onClick => _onClick;
    public PlayerAction[] actions;

    readonly SoundInfo clickSound;
    readonly Func<bool> isActive;

    public PlayUIButton(MonoBehaviour owner, GameObject[] zones, PlayerAction[] actions, SoundInfo clickSound, Func<bool> isActive) {
      this.actions = actions;
      this.clickSound = clickSound;
      this.isActive = isActive;
      foreach (var zone in zones) {
        var downUp = zone.EnsureComponent<UIDownUp>();
        downUp.onDown.subscribe(_ => press());
        // Releases from a zone are not gated by isActive, unlike presses.
        downUp.onUp.subscribe(_ => _onUp.push(Unit.instance));
      }
      owner.StartCoroutine(pollActions());
    }

    void press() {
      // An inactive press is dropped entirely, so a later release can give onUp with no onDown
      // before it.
      if (!isActive()) return;
      _onDown.push(Unit.instance);
      _onClick.push(Unit.instance);
      clickSound?.play();
    }

    IEnumerator pollActions() {
      var wasPressed = false;
      while (true) {
        var pressed = actions.Any(a => a.IsPressed);
        // Only edges count: an action held for three frames and then let go gives one press and
        // one onUp.
        if (pressed && !wasPressed) press();
        else if (!pressed && wasPressed) _onUp.push(Unit.instance);
        wasPressed = pressed;
        // Yielding null waits one frame before polling again, for as long as the owner keeps
        // running the coroutine.
        yield return null;
      }
    }
  }
}
