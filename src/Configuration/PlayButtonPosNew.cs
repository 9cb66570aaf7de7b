/*
 * Immutable right offset, top offset and scale for a play-button position, stored as given and
 * printed by ToString.
 */
namespace Assets.Code.Configuration {
  public struct PlayButtonPosNew {
    public readonly float right;
    public readonly float top;
    public readonly float scale;

    public PlayButtonPosNew(float right, float top, float scale) {
      this.right = right;
      this.top = top;
      this.scale = scale;
    }

    public override string ToString() {
      return $"PlayButtonPosNew[right: {right}, top: {top}, scale: {scale}, ]";
    }
  }
}
