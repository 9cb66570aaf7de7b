/*
 * Plays the skateboard's Spine animation from the car's air and ground callbacks. The base class
 * calls the two overrides, which push the car into subjects. An Init instance subscribes to those
 * subjects and works out an animation state from velocity, railing and go input. It then applies
 * each emitted state change to the skeleton.
 */
using System;
using JetBrains.Annotations;
using com.beltelor.LORVARELLib.Extensions;
using com.beltelor.LORVARELLib.Reactive;
using UnityEngine;
using Spine;
using Spine.Unity;
using Assets.Code.CarVisuals;
using Code.Extensions;

namespace Assets.Code.Cars{
  
  public class SkateboardAnimations : MultipleCarAnimationsBase {
    /// <summary>
    /// These subjects link the base-class callbacks to Init, which holds the input values the
    /// choice needs.
    /// </summary>
    private readonly Subject<BaseCar> setGround = new Subject<BaseCar>();
    private readonly Subject<BaseCar> setAir = new Subject<BaseCar>();
    
    /// <summary>
    /// Near-zero vertical speed in the air picks a trick: vy 0.1 gives Trick, 0.5 gives Jumping and
    /// -0.5 gives Falling.
    /// </summary>
    [UnityEngine.SerializeField] float trickVerticalVelocityThreshold = 0.2f;
    
    [UnityEngine.SerializeField, SpineAnimation] string jumpAnimation;
    [UnityEngine.SerializeField, SpineAnimation] string fallAnimation;
    [UnityEngine.SerializeField, SpineAnimation] string rideAnimation;
    [UnityEngine.SerializeField, SpineAnimation] string railingAnimation; 
    [UnityEngine.SerializeField, SpineAnimation] string kickAnimation; 
    [UnityEngine.SerializeField, SpineAnimation] string idleAnimation;
    
    [UnityEngine.SerializeField] TrickAnimation[] trickAnimations;

    protected override void setInAirAnimation(BaseCar car) => setAir.push(car);
    protected override void setGroundAnimation(BaseCar car) => setGround.push(car);

    public class Init {
      private readonly SkateboardAnimations backing;
      private readonly IRxVal<bool> goPressed;
      private readonly IRxVal<bool> isRailing;
      public Init(SkateboardAnimations backing, IRxVal<bool> goPressed, IRxVal<bool> isRailing) {
        this.backing = backing;
        this.goPressed = goPressed;
        this.isRailing = isRailing;

        backing.setAir.subscribe(setInAirAnimation);
        backing.setGround.subscribe(setGroundAnimation);

        animState.changes()
        .subscribe(t => {
          // The ride animation without looping is the fallback, and it stays for None and any
          // state the switch does not list.
          string animation = backing.rideAnimation;
          bool loop = false;
          // The handler reads the state from the emitted tuple's second element.
          switch (t._2) {
            default:
            case SkateboardAnimState.None: break;
            case SkateboardAnimState.Idle:
              animation = backing.idleAnimation;
              loop = true;
              break;
            case SkateboardAnimState.Kicking:
              animation = backing.kickAnimation;
              loop = true;
              break;
            case SkateboardAnimState.Riding:
              animation = backing.rideAnimation;
              loop = true;
              break;
            case SkateboardAnimState.Railing:
              animation = backing.railingAnimation;
              loop = true;
              break;
            case SkateboardAnimState.Jumping:
              animation = backing.jumpAnimation;
              break;
            case SkateboardAnimState.Falling:
              animation = backing.fallAnimation;
              break;
            case SkateboardAnimState.Trick:
              // random() yields an option, so an empty trick array leaves the ride animation in
              // place.
              foreach(var trick in backing.trickAnimations.random())
                animation = trick.animation;
              break;
          }
          
          // Loop, name and a time scale of 1 are set again on every state change, which undoes any
          // speed change from earlier.
          backing.skeletonAnimation.loop = loop;
          backing.skeletonAnimation.AnimationName = animation;
          backing.skeletonAnimation.timeScale = 1.0f;
        });
      }

      /// <summary>
      /// The state starts at None, and the switch gives None the ride animation without looping.
      /// </summary>
      readonly IRxRef<SkateboardAnimState> animState = RxRef.a(SkateboardAnimState.None);

      protected void setInAirAnimation(BaseCar car) {
        animState.value = 
          Mathf.Abs(car.body.velocity.y) < backing.trickVerticalVelocityThreshold ?
            SkateboardAnimState.Trick :
            car.body.velocity.y > 0 ? 
              SkateboardAnimState.Jumping : 
              SkateboardAnimState.Falling;
      }

      protected void setGroundAnimation(BaseCar car) {
        // Railing wins over everything, then a held go button. A kick already playing on track 0
        // keeps going until its loop progress reaches 0.9, even after go is released. After that,
        // x velocity at or below 2 gives Idle and anything above gives Riding: a release at
        // progress 0.5 stays Kicking, while at 0.95 with vx 5 it gives Riding.
        animState.value =
          isRailing.value ?
            SkateboardAnimState.Railing :
            goPressed.value ? 
              SkateboardAnimState.Kicking : 
              animState.value == SkateboardAnimState.Kicking &&
              SpineExts.getCurrentLoopProgress(backing.skeletonAnimation.state.GetCurrent(0)) < 0.9f ?
                SkateboardAnimState.Kicking :
                car.body.velocity.x <= 2.0f ?
                  SkateboardAnimState.Idle :
                  SkateboardAnimState.Riding;
      }
    }

    private enum SkateboardAnimState {
      None,
      Idle,
      Riding,
      Kicking,
      Railing,
      Jumping,
      Falling,
      Trick
    }

    /// <summary>
    /// Each trick name is wrapped in a serializable struct so the array can be edited as entries.
    /// </summary>
    [Serializable]
    private struct TrickAnimation { [SpineAnimation]public string animation; }
  }
}
