// Stand-in for the Spine animation runtime: an animation is a name and a play time on track 0,
// and every animation lasts 1 s here. Nothing is drawn.
using System;
using UnityEngine;

namespace Spine {
  public class TrackEntry {
    public float TrackTime;
    public float AnimationEnd = 1;
  }

  public class AnimationState {
    internal TrackEntry current;
    public TrackEntry GetCurrent(int trackIndex) => trackIndex == 0 ? current : null;
  }
}

namespace Spine.Unity {
  public class SkeletonAnimation : MonoBehaviour {
    public bool loop;
    public float timeScale = 1;
    public readonly AnimationState state = new AnimationState();
    string animationName;

    /// Setting it starts that animation from its beginning.
    public string AnimationName {
      get => animationName;
      set {
        animationName = value;
        state.current = new TrackEntry();
      }
    }

    void Update() {
      if (state.current != null) state.current.TrackTime += Time.deltaTime * timeScale;
    }
  }

  public class SpineAnimationAttribute : Attribute {}
}
