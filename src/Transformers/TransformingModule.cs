using JetBrains.Annotations;
using Spine.Unity;
using UnityEngine;

namespace Assets.Code.Transformers {
  /// <summary>
  /// Editor-assigned references to a target-area collider body, a Spine transformation animation
  /// and a transform for the non-seeking direction.
  /// </summary>
  public class TransformingModule : MonoBehaviour {
    /// <summary>
    /// Collides with targets
    /// </summary>
    [NotNull] public Rigidbody2D colliderTargetArea;
    [NotNull] public SkeletonAnimation transformationAnimation;
    [NotNull] public Transform nonSeekingDirection;
  }
}
