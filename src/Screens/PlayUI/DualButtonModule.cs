/*
 * Turns a pair of left and right UI buttons into one tilt value. Init wraps each side in a
 * PlayUIButton that also answers to its actions. Each button's down and up events update shared
 * held flags, from which the output is worked out again.
 */
using System;
using com.beltelor.LORVARELGame.unity_serialization;
using com.beltelor.LORVARELLib.Components;
using com.beltelor.LORVARELLib.Reactive;
using InControl;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Code.Screens.PlayUI {
  public class DualButtonModule : MonoBehaviour {
    [SerializeField, NotNull] UIDownUp left, right;

    public class Init {
      /// -1 while only left is held, 1 while only right is, else 0.
      public readonly IRxVal<float> outputRx;

      public Init(MonoBehaviour owner, DualButtonModule module, PlayerAction[] leftActions, PlayerAction[] rightActions, Func<bool> isActive) {
        var output = RxRef.a(0f);
        outputRx = output;
        float leftHeld = 0, rightHeld = 0;
        var leftButton = new PlayUIButton(owner, new[] { module.left.gameObject }, leftActions, null, isActive);
        var rightButton = new PlayUIButton(owner, new[] { module.right.gameObject }, rightActions, null, isActive);
        // Each handler sets its own flag and then outputs right minus left. Holding both gives 1 -
        // 1 = 0, and letting go of left then gives 1 - 0 = 1.
        leftButton.onDown.subscribe(_ => output.value = rightHeld - (leftHeld = 1));
        leftButton.onUp.subscribe(_ => output.value = rightHeld - (leftHeld = 0));
        rightButton.onDown.subscribe(_ => output.value = (rightHeld = 1) - leftHeld);
        rightButton.onUp.subscribe(_ => output.value = (rightHeld = 0) - leftHeld);
      }
    }
  }

  [Serializable]
  public class DualButtonOption : UnityOption<DualButtonModule> {}
}
