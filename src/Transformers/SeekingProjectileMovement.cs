/*
 * Moves a projectile each frame toward a Target component or along a fixed vector. The
 * MonoBehaviour only forwards Update to an event, and Init subscribes to it. Init steers the
 * projectile, turns its image, detects arrival and raises hit. It also schedules a hit after
 * selfDestroyDelay seconds, and Dispose is the only place that unsubscribes and stops that timer.
 */
using System;
using com.beltelor.LORVARELLib.Concurrent;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Logger;
using com.beltelor.LORVARELLib.Components.Interfaces;
using Code.events;
using JetBrains.Annotations;
using UnityEngine;
using com.beltelor.LORVARELLib.Extensions;

namespace Assets.Code.Transformers {
  public class SeekingProjectileMovement : MonoBehaviour, IMB_Update {
    [SerializeField, NotNull] Transform projectileImage;
    [SerializeField] int speed;
    [SerializeField] private float selfDestroyDelay = 1;
    [SerializeField, AdvancedInspector.CreateDerived] CodeEvent[] onHitCodeEvent;
    
    public class Init : IDisposable {
      private readonly SeekingProjectileMovement backing;
      /// <summary>
      /// Left chases a Target, while Right is a direction reused every frame; it is normalized
      /// before use, so its length does not matter.
      /// </summary>
      private readonly Either<Target, Vector3> target;
      private readonly Coroutine selfDestroyCor;
      private Vector3 lastFramePos; 
      public event Action onHit;

      public Init(
        SeekingProjectileMovement backing, Either<Target, Vector3> target,
        Vector3 startPos
      ) {
        this.backing = backing;
        this.target = target;
        backing.transform.position = startPos;
        backing.onUpdate += update;
        // With lastFramePos at zero, a Target that is gone on the first frame steers the
        // projectile along its position measured from the origin.
        lastFramePos = Vector3.zero;
        // hit runs when this delay ends unless Dispose stops the coroutine first.
        selfDestroyCor = ASync.WithDelay(
          backing.selfDestroyDelay, hit, backing
        );
      }

      private void update() {
        var movement = target.fold(
          t => t ? t.transform.position - backing.transform.position
                 : backing.transform.position - lastFramePos,
          v => v
        );
        
        // The step is a fixed length per frame: speed 10 at 0.02 seconds per frame gives 0.2
        // units.
        var move = movement.normalized * backing.speed * Time.deltaTime;

        backing.projectileImage.rotation =
          Quaternion.LookRotation(move) * Quaternion.Euler(0, -90, 0);

        // If the remaining distance is shorter than this frame's step, the target is reached this
        // frame. This only applies when chasing a live Target.
        if (movement.sqrMagnitude < move.sqrMagnitude && target.isLeft && target.__unsafeGetLeft) {
          var t = target.__unsafeGetLeft;
          if (t) t.hit();
          hit();
        }

        // The position is saved before moving, so on the next frame position minus lastFramePos is
        // this frame's step.
        lastFramePos = backing.transform.position;
        backing.transform.Translate(move);
      }

      private void hit() {
        onHit?.Invoke();
        backing.onHitCodeEvent.invoke();
      }
      
      public void Dispose() {
        backing.onUpdate -= update;
        selfDestroyCor.stop();
      }
    }
    
    /// <summary>
    /// Each frame this forwards to onUpdate, which runs every subscribed Init's update.
    /// </summary>
    public void Update() { onUpdate?.Invoke(); }
    event Action onUpdate;
  }
}
