using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Code.Transformers {
  /// <summary>
  /// Holds editor-assigned untransformed and transformed game objects.
  /// </summary>
  public class TransformingSprite : MonoBehaviour {
    [NotNull] public GameObject untransformedGO;
    [NotNull] public GameObject transformedGO;
  }
}
