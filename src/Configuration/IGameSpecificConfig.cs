/*
 * An interface with no members; Main passes null for it to createScreen.
 */
namespace Assets.Code.Configuration {
  public interface IGameSpecificConfig {}
}
