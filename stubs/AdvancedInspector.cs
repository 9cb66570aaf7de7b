// Stand-in for the AdvancedInspector editor extension: its attributes only, which mean nothing
// outside the editor.
using System;

namespace AdvancedInspector {
  public class AdvancedInspectorAttribute : Attribute {}
  public class CreateDerivedAttribute : Attribute {}
  public class DontAllowSceneObjectAttribute : Attribute {}
  public enum HelpType { Info }

  public class HelpAttribute : Attribute {
    public HelpAttribute(HelpType type, string message) {}
  }
}
