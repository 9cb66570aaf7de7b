using Spine;

namespace Code.Extensions {
  public static class SpineExts {
    /// The share of the current loop done; 1 with no animation.
    public static float getCurrentLoopProgress(this TrackEntry entry) =>
      entry == null ? 1 : entry.TrackTime % entry.AnimationEnd / entry.AnimationEnd;
  }
}
