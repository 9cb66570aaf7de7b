/*
 * Adds a transform button to the standard play UI. Init finds the car's TransformingSprite and
 * TransformingModule under carSprites. It wraps the module's target area, filtered by targetTag,
 * and builds a button from the transform button and the x action that works only while actions are
 * active. Each click clones the projectile and sends it toward a target. The clone's hit handler
 * then cleans it up.
 */
using Assets.Code.Transformers;
using com.beltelor.LORVARELGame.Components.Controller;
using com.beltelor.LORVARELLib.Components;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Reactive;
using JetBrains.Annotations;
using Spine.Unity;
using UnityEngine;

namespace Assets.Code.Screens.PlayUI {
  public class TransformerPlayUI : StandardPlayUI {
    [SerializeField, NotNull] UIClickForwarder transformButton;
    [SerializeField, NotNull] SeekingProjectileMovement projectile;
    [SerializeField, SpineAnimation] string transformAnimation;
    [SerializeField] string targetTag;

    public new class Init : StandardPlayUI.Init {
      /// A press transforms the car and launches a projectile from its TransformingModule at the
      /// closest target in its area, or along nonSeekingDirection. Its hit turns the car back.
      public Init(TransformerPlayUI backing, StandardPlayUIConstructorParams parameters) : base(backing, parameters) {
        var sprite = parameters.car.carSprites.GetComponentInChildren<TransformingSprite>();
        var module = parameters.car.carSprites.GetComponentInChildren<TransformingModule>();
        var targetArea = new TargetAreaCollider(module.colliderTargetArea, backing.targetTag);
        var button = new PlayUIButton(
          backing, new[] { backing.transformButton.gameObject }, new[] { InputController.playerActions.x }, null,
          () => actionsActive
        );
        button.onClick.subscribeWhileAlive(backing, _ => {
          setTransformed(sprite, true);
          // The module's animation is set to the serialized transformAnimation on every click.
          module.transformationAnimation.AnimationName = backing.transformAnimation;
          var from = module.transform.position;
          // When closestTarget finds nothing, getOrElse falls back to the offset from the module
          // to nonSeekingDirection; e.g. the module at (0, 0) and Ahead at (10, 0) give (10, 0).
          var target = targetArea.closestTarget(from).map(F.left<Target, Vector3>)
            .getOrElse(F.right<Target, Vector3>(module.nonSeekingDirection.position - from));
          // Each click makes its own copy, so several projectiles can be in flight, each with its
          // own hit handler.
          var copy = Object.Instantiate(backing.projectile);
          var movement = new SeekingProjectileMovement.Init(copy, target, from);
          movement.onHit += () => {
            // The handler disposes only this copy's movement and destroys only its object before
            // turning the sprite back.
            movement.Dispose();
            Object.Destroy(copy.gameObject);
            setTransformed(sprite, false);
          };
        });
      }

      static void setTransformed(TransformingSprite sprite, bool transformed) {
        // Setting both keeps exactly one of the two sprite objects active.
        sprite.untransformedGO.SetActive(!transformed);
        sprite.transformedGO.SetActive(transformed);
      }
    }
  }
}
