/*
 * Builds the skateboard play screen: the standard controls plus a tilt module already placed in
 * the scene, a jump button with a cooldown, and optional skateboard animations. The animations are
 * driven by the go button and the car's railing state. Unity's Update is forwarded to Init through
 * onUpdate to count down the jump cooldown.
 */
using System;
using Assets.Code.Cars;
using Assets.Code.Utils;
using com.beltelor.LORVARELGame.Components.Controller;
using com.beltelor.LORVARELLib.Components;
using com.beltelor.LORVARELLib.dispose;
using com.beltelor.LORVARELLib.Extensions;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Reactive;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Code.Screens.PlayUI {
  public class SkateboardPlayUI : StandardPlayUI {
    [SerializeField, NotNull] UIClickForwarder jumpButton;
    [SerializeField] float jumpForce = 30;
    [SerializeField] float jumpCooldown = 1;

    [SerializeField, NotNull] DualButtonModule skateboardTilt;

    public new class Init : StandardPlayUI.Init {
      float currentJumpCooldown;

      public Init(SkateboardPlayUI backing, StandardPlayUIConstructorParams parameters, BaseCarWithWheels car) : base(backing, parameters) {
        // The animations get a pressed flag that is true from a go down event until the next up
        // event and starts false. They also get railing from a SkateboardCar, or a constant false
        // for any other car.
        F.opt(car.carSprites.GetComponentInChildren<SkateboardAnimations>())
          .map(anims => new SkateboardAnimations.Init(
            anims,
            go.onDown.map(_ => true).join(go.onUp.map(_ => false)).toRxVal(false),
            F.opt(car as SkateboardCar).map(c => c.isRailing).getOrElse(RxVal.a(false))
          ));

        new DualButtonModule.Init(
          backing, backing.skateboardTilt, 
          new[] {InputController.playerActions.left},
          new[] {InputController.playerActions.right},
          () => tiltActive
        );
        var goUp = new PlayUIButton(backing, new[] { backing.jumpButton.gameObject }, new[] { InputController.playerActions.x, InputController.playerActions.zeroKey }, null, () => actionsActive);
        goUp.onClick.subscribeWhileAlive(backing, _ => {
          // A jump needs the wheels on the ground and the cooldown spent. With the defaults, that
          // is an upward impulse of 30 followed by one second before the next jump.
          if (!car.wheelsInAir && currentJumpCooldown <= 0) {
            car.body.AddForce(Vector2.up * backing.jumpForce, ForceMode2D.Impulse);
            currentJumpCooldown = backing.jumpCooldown;
          }
        });

        backing.onUpdate += onUpdate;
      }

      public void onUpdate() {
        currentJumpCooldown -= Time.deltaTime;
      }
    }

    event Action onUpdate;
    public void Update() => onUpdate?.Invoke();
  }
}
