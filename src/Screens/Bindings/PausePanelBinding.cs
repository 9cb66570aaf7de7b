/*
 * Exposes the pause panel's resume button, which PlayUI.Init subscribes to.
 */
using com.beltelor.LORVARELLib.Components;
using UnityEngine;

namespace Assets.Code.Screens.Bindings {
  public class PausePanelBinding : MonoBehaviour {
    public UIClickForwarder resume;
  }
}
