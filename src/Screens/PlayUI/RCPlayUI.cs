/*
 * Builds the play screen for a car that has a timed turbo, on top of the standard go, tilt and
 * pause controls, and relays this car's finishing place. Unity's Update is forwarded through
 * onUpdate to Init, which counts down the turbo cooldown and redraws the turbo image. A turbo
 * press swaps in the serialized speed values, then restores the car's own values after
 * turboDuration. Dispose detaches the update handler and the finish subscription.
 */
using System;
using com.beltelor.LORVARELLib.Logger;
using Assets.Code.Cars;
using Assets.Code.Models;
using Assets.Code.Sounds;
using Assets.Code.Utils;
using com.beltelor.LORVARELGame.Components.Controller;
using com.beltelor.LORVARELGame.unity_serialization;
using com.beltelor.LORVARELLib.dispose;
using com.beltelor.LORVARELLib.Components;
using com.beltelor.LORVARELLib.Components.Interfaces;
using com.beltelor.LORVARELLib.Concurrent;
using com.beltelor.LORVARELLib.Extensions;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Reactive;
using InControl;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using static com.beltelor.LORVARELLib.Functional.F;
using Image = UnityEngine.UI.Image;

namespace Assets.Code.Screens.PlayUI {
  public class RCPlayUI : StandardPlayUI, IMB_Update {
    // Turbo
    [SerializeField] float turboDuration;
    [SerializeField] float turboCooldown;
    [SerializeField, NotNull] UIClickForwarder turbo;
    [SerializeField, NotNull] CarSpeedParameters turboParameters;
    [SerializeField, NotNull] Image turboImage;
    [SerializeField, NotNull] SoundInfo turboSound;
    [SerializeField, NotNull] FinishPlaceCounter finishCounter;

    public new class Init : StandardPlayUI.Init {
      readonly RCPlayUI backing;

      /// <summary>
      /// Seconds until turbo can fire again. It starts at 0, so turbo is ready at once, and it
      /// keeps falling below 0 while idle.
      /// </summary>
      float cooldownLeft;

      protected readonly DisposableTracker tracker = new DisposableTracker();
      public void Dispose() => tracker.Dispose();

      readonly Subject<FinishPlace> _onRCFinished = new Subject<FinishPlace>();
      public IObservable<FinishPlace> onRCFinished => _onRCFinished;

      /// Turbo applies turboParameters to the car for turboDuration, then restores the car's own.
      public Init(RCPlayUI backing, StandardPlayUIConstructorParams parameters) : base(backing, parameters) {
        this.backing = backing;
        backing.onUpdate += onUpdate;
        tracker.track(new Subscription(() => backing.onUpdate -= onUpdate));
        var car = (Car) parameters.car;
        // This snapshot is taken once, here. Every turbo end writes these values back, so changes
        // made to the car later are overwritten.
        var carParameters = new CarSpeedParameters(car);
        var particles = opt(car.carSprites.GetComponentInChildren<RCTurboParticles>());
        // Turbo listens to its on-screen object and the x action, plays turboSound, and fires only
        // when actions are enabled, the game is not paused and the cooldown has run out.
        var turbo = new PlayUIButton(
          backing, new[] { backing.turbo.gameObject }, new[] { InputController.playerActions.x }, backing.turboSound,
          () => actionsActive && cooldownLeft <= 0
        );
        turbo.onClick.subscribeWhileAlive(backing, _ => {
          backing.turboParameters.apply(car);
          foreach (var p in particles) p.setEmission(true);
          cooldownLeft = backing.turboCooldown;
          // After turboDuration seconds the snapshot is reapplied and the particles stop. The
          // cooldown counts down separately from this delay.
          ASync.WithDelay(backing.turboDuration, () => {
            carParameters.apply(car);
            foreach (var p in particles) p.setEmission(false);
          }, backing);
        });
        // Only finishes reported for this car's body pass, and only the place half of the pair is
        // pushed.
        tracker.track(backing.finishCounter.onFinished.filter(t => t._1 == car.body).subscribe(t => _onRCFinished.push(t._2)));
      }

      void onUpdate() {
        cooldownLeft -= Time.deltaTime;
        // InverseLerp maps cooldownLeft from turboCooldown down to 0 onto a fill from 0 to 1 and
        // clamps it. With a cooldown of 5 and 2.5 seconds left, the fill is 0.5. At 0 or below,
        // the fill stays full.
        backing.turboImage.fillAmount = Mathf.InverseLerp(backing.turboCooldown, 0, cooldownLeft);
      }
    }

    event Action onUpdate;

    public void Update() => onUpdate?.Invoke();

    [Serializable]
    public class CarSpeedParameters {
      [SerializeField] float maxSpeed;
      [SerializeField] float wheelSpeed;
      [SerializeField] float wheelForce;
      [SerializeField] float forceRight;
      [SerializeField] float rotationForce;
      [SerializeField] Vector2 relativeForce;

      public CarSpeedParameters(Car car) {
        this.maxSpeed = car.maxSpeed;
        this.wheelSpeed = car.wheelSpeed;
        this.wheelForce = car.wheelForce;
        this.forceRight = car.forceRight;
        this.rotationForce = car.rotationForce;
        this.relativeForce = car.relativeForce;
      }

      public void apply(Car car) {
        car.maxSpeed = maxSpeed;
        car.wheelSpeed = wheelSpeed;
        car.wheelForce = wheelForce;
        car.forceRight = forceRight;
        car.rotationForce = rotationForce;
        car.relativeForce = relativeForce;
      }
    }
  }
}
