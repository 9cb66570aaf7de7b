/*
 * Adds a player-aimed cannon to the tank play screen. A tilt module instantiated under the UI
 * position supplies a tilt value, and each FixedUpdate turns the cannon by that value times
 * cannonTiltSpeed, clamped to a rotation range. The range comes from this screen unless the car's
 * sprites hold a cannon binding, whose own limits then apply. Dispose detaches the fixed update
 * handler.
 */
using System;
using Assets.Code.Cars;
using com.beltelor.LORVARELGame.Components.Controller;
using com.beltelor.LORVARELLib.Components.Interfaces;
using com.beltelor.LORVARELLib.dispose;
using com.beltelor.LORVARELLib.Extensions;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Logger;
using com.beltelor.LORVARELLib.Reactive;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Code.Screens.PlayUI {
  public class TankCannonTiltPlayUI : TankPlayUI, IMB_FixedUpdate {
    [SerializeField] float cannonTiltSpeed;
    [SerializeField] float minRotateBy, maxRotateBy;
    [SerializeField, NotNull] DualButtonModule tiltCannon;

    public new class Init : TankPlayUI.Init {
      readonly TankCannonTiltPlayUI backing;
      readonly float _minRotate, _maxRotate;

      float cannonTilt;
      readonly Option<TankCannonBinding> cannonBindingOpt;
      float rotatedBy;

      public void Dispose() => tracker.Dispose();
      protected readonly DisposableTracker tracker = new DisposableTracker();

      public Init(TankCannonTiltPlayUI backing, StandardPlayUIConstructorParams parameters) : base(backing, parameters) {
        this.backing = backing;
        // Unity's FixedUpdate reaches this Init only through this forwarded event.
        backing.onFixedUpdate += onFixedUpdate;
        tracker.track(new Subscription(() => {
          if (Log.isDebug) Log.rdebug($"Unsubscribing from handlers: {this}");
          backing.onFixedUpdate -= onFixedUpdate;
        }));
        var car = parameters.car;

        cannonBindingOpt = F.opt(car.carSprites.GetComponentInChildren<TankCannonBinding>());
        
        // The screen's limits are the fallback. A cannon binding, if found, overrides both limits
        // and shows its target graphics.
        _minRotate = backing.minRotateBy;
        _maxRotate = backing.maxRotateBy;

        foreach (var cannon in cannonBindingOpt) {
          cannon.cannonTargetGraphics.SetActive(true);
          _minRotate = cannon.minRotateBy;
          _maxRotate = cannon.maxRotateBy;
        }

        var tiltCannon = UnityEngine.Object.Instantiate(backing.tiltCannon, uiPositionTransform);
        var tiltInit = new DualButtonModule.Init(
          tiltCannon, tiltCannon,
          new[] { InputController.playerActions.left, InputController.playerActions.leftTrigger },
          new[] { InputController.playerActions.right, InputController.playerActions.rightTrigger },
          () => tiltActive
        );
        tiltInit.outputRx.subscribeWhileAlive(backing, a => cannonTilt = a);
        // The right trigger now tilts the cannon right, so go is narrowed to the a action alone.
        go.actions = new[] { InputController.playerActions.a };
      }

      public void onFixedUpdate() {
        foreach (var cannonBinding in cannonBindingOpt) {
          float cannonChange = backing.cannonTiltSpeed * this.cannonTilt * Time.fixedDeltaTime;
          // rotatedBy starts at 0 and adds up degrees around the z axis. With a speed of 90, a
          // tilt of 1 and a 0.02 step, it grows by 1.8 per step until it reaches a bound.
          rotatedBy = Mathf.Clamp(rotatedBy + cannonChange, _minRotate, _maxRotate);
          cannonBinding.cannon.localRotation = Quaternion.Euler(Vector3.forward * rotatedBy);
        }
      }
    }

    event Action onFixedUpdate;
    public void FixedUpdate() => onFixedUpdate?.Invoke();
  }
}
