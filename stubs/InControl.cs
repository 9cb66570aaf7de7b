// Stand-in for the InControl input library: a named action whose pressed state the host sets.
namespace InControl {
  public class PlayerAction {
    public readonly string Name;
    public bool IsPressed;

    public PlayerAction(string name) { Name = name; }
  }
}
