/*
 * BackButtonBindingOption is a serializable optional click forwarder; HealthBarBindingOption has
 * no members.
 */
using System;
using com.beltelor.LORVARELGame.unity_serialization;
using com.beltelor.LORVARELLib.Components;

namespace Assets.Code.Screens.Bindings {
  [Serializable]
  public class BackButtonBindingOption : UnityOption<UIClickForwarder> {}

  public class HealthBarBindingOption {}
}
