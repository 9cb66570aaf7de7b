/*
 * Holds one shared set of named player actions, each created with its own name. Play UI buttons
 * poll these actions, e.g. the transformer's button polls x.
 */
using InControl;

namespace com.beltelor.LORVARELGame.Components.Controller {
  public static class InputController {
    public static readonly PlayerActions playerActions = new PlayerActions();

    public class PlayerActions {
      public readonly PlayerAction
        left = new PlayerAction("left"), right = new PlayerAction("right"),
        leftTrigger = new PlayerAction("leftTrigger"), rightTrigger = new PlayerAction("rightTrigger"),
        a = new PlayerAction("a"), x = new PlayerAction("x"), zeroKey = new PlayerAction("zeroKey");
    }
  }
}
