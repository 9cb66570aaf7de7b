/*
 * Plain data holders: WorldModel wraps a WorldBinding, LevelCompletedData records whether the
 * level was won, and the other three have no members.
 */
using Assets.Code.Screens;

namespace Assets.Code.Models {
  public class WorldModel {
    public readonly WorldBinding binding;

    public WorldModel(WorldBinding binding) { this.binding = binding; }
  }

  public class LevelCompletedData {
    public readonly bool won;

    public LevelCompletedData(bool won) { this.won = won; }
  }

  public class GameCoinsModel {}
  public class LevelId {}
  public class AdvancedLevelResult {}
}
