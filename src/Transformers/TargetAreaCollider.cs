/*
 * Tracks tagged colliders inside a trigger body, each paired with its Target, and finds the one
 * closest to a point. Enter events add pairs, and exit events remove them by collider. Each query
 * first drops destroyed or inactive colliders.
 */
using System.Collections.Generic;
using System.Linq;
using com.beltelor.LORVARELLib.Extensions;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Reactive;
using Assets.Code.Utils;
using UnityEngine;

namespace Assets.Code.Transformers {
  public class TargetAreaCollider {
    readonly List<Tpl<Collider2D, Target>> targets;
    readonly string tag;

    public TargetAreaCollider(Rigidbody2D colliderBody, string tag) {
      targets = new List<Tpl<Collider2D, Target>>();
      this.tag = tag;

      colliderBody.gameObject.EnsureComponent<TriggerEnter2D>()
        .triggerEnter
        .filter(isRightTag)
        .subscribe(col => {
          // Colliders without a Target are skipped, and a collider that enters twice without
          // exiting is added twice.
          foreach (var target in F.opt(col.GetComponent<Target>())) {
            targets.Add(F.t(col, target));
          }
        });
      colliderBody.gameObject.EnsureComponent<TriggerExit2D>()
        .triggerExit
        .filter(isRightTag)
        .subscribe(col => targets.RemoveAll(t => t._1 == col));
    }

    bool isRightTag(Collider2D collider) => collider.CompareTag(tag);
    void removeInvalidTargets() => targets.RemoveAll(t => !t._1 || !t._1.isActiveAndEnabled);

    public Option<Target> closestTarget(Vector3 to) {
      removeInvalidTargets();
      if (targets.Any()) {
        var closest = targets[0]._2;
        // Starting at MaxValue makes the first pair win its comparison; squared distances keep the
        // same order, so 4 versus 1 picks the second pair.
        var shortestDistance = float.MaxValue;
        foreach (var tuple in targets) {
          var sqrDistance = (tuple._1.transform.position - to).sqrMagnitude;
          if (sqrDistance < shortestDistance) {
            closest = tuple._2;
            shortestDistance = sqrDistance;
          }
        }

        return closest.some();
      }
      else return F.none<Target>();
    }
  }
}
