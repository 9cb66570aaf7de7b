/*
 * Sets up the play screen controls that the car-specific screens build on. A go button holds the
 * car's gas, an optional tilt module is instantiated from a prefab under the UI position, and an
 * optional back button pauses. Each control is gated by a predicate that checks the pause state
 * and one of three enable refs passed in, so go, tilt and actions can be switched off separately.
 * Subclasses reuse go, tiltInitOpt, uiPositionTransform and these predicates.
 */
using Code.events;
using Assets.Code.Cars;
using Assets.Code.Screens.Bindings;
using Assets.Code.Sounds;
using Assets.Code.Utils;
using com.beltelor.LORVARELGame.Components.Controller;
using com.beltelor.LORVARELGame.unity_serialization;
using com.beltelor.LORVARELLib.Logger;
using com.beltelor.LORVARELLib.Components;
using com.beltelor.LORVARELLib.Concurrent;
using com.beltelor.LORVARELLib.dispose;
using com.beltelor.LORVARELLib.Extensions;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Reactive;
using com.beltelor.LORVARELLib.Components.Interfaces;
using InControl;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using AdvancedInspector;

namespace Assets.Code.Screens.PlayUI {
  public class StandardPlayUI : PlayUI {
    // References
    [SerializeField, NotNull] Transform uIPosition;
    [SerializeField, NotNull] HealthBarBindingOption healthBar;
    [SerializeField, NotNull] BackButtonBindingOption backButtonOpt;
    [FormerlySerializedAs("goButton"), NotNull] public UIDownUp goZone;
    [SerializeField, NotNull, FormerlySerializedAs("goButtonImage"), Help(HelpType.Info,
                          "Reference to the go forward image component.")]
    Image _goButtonImage;
    public Image goButtonImage => _goButtonImage;
    [SerializeField, NotNull, Help(HelpType.Info,
      "Reference to the go forward button visual part, without the click zone.")]
    GameObject goButtonImageGO;
    [SerializeField, NotNull] Image[] goControllerImages;
    [SerializeField] int bannerOffsetY = 75;

    [SerializeField, NotNull, DontAllowSceneObject] DualButtonOption tiltPrefab;

    public new class Init : PlayUI.Init {
      public readonly StandardPlayUI backing;

      protected readonly Option<DualButtonModule.Init> tiltInitOpt;
      protected readonly PlayUIButton go;

      readonly StandardPlayUIConstructorParams parameters;

      protected Transform uiPositionTransform => backing.uIPosition;

      public Init(StandardPlayUI backing, StandardPlayUIConstructorParams parameters) : base(backing, parameters.pausePanel) {
        this.backing = backing;
        this.parameters = parameters;
        var car = parameters.car;
        var actions = InputController.playerActions;
        // Go listens to its scene zone, the a action and the right trigger. Gas stays on from a
        // down event until the matching up event.
        go = new PlayUIButton(backing, new[] { backing.goZone.gameObject }, new[] { actions.a, actions.rightTrigger }, null, () => goActive);
        go.onDown.subscribe(_ => car.gas = true);
        go.onUp.subscribe(_ => car.gas = false);
        // The tilt prefab is optional. When it is set, a fresh copy is placed under uIPosition,
        // and its output is written straight to car.tilt.
        tiltInitOpt = backing.tiltPrefab.value.map(prefab => new DualButtonModule.Init(
          backing, Object.Instantiate(prefab, uiPositionTransform), new[] { actions.left }, new[] { actions.right }, () => tiltActive
        ));
        foreach (var tilt in tiltInitOpt) tilt.outputRx.subscribe(t => car.tilt = t);
        // The back button only sets the pause state. The gating predicates below then block go,
        // tilt and action input while the state is PAUSED.
        foreach (var back in backing.backButtonOpt.value) back.onClick.subscribe(_ => _pauseState.value = PauseState.PAUSED);
      }

      /// <summary>
      /// Each gate needs both an unpaused game and its own enable ref set to true. The refs are
      /// read on every check, so a change applies without rebuilding the screen.
      /// </summary>
      protected bool goActive => _pauseState.value != PauseState.PAUSED && parameters.goEnabled.value;
      protected bool tiltActive => _pauseState.value != PauseState.PAUSED && parameters.tiltEnabled.value;
      protected bool actionsActive => _pauseState.value != PauseState.PAUSED && parameters.actionsEnabled.value;

      string initErrorMsg(string property) => $"Initializing {nameof(StandardPlayUI)}({backing.name}) with {property}, " +
                                              "but it is not defined!";
    }

    /// <summary>
    /// Bundles what a play screen takes from the level: the car it drives, the pause panel,
    /// optional hit points, and the refs that enable go, tilt and actions.
    /// </summary>
    public struct StandardPlayUIConstructorParams {
      public readonly WorldBinding selectedWorld;
      public readonly IRxVal<bool> moveGUIUp;
      public readonly Option<IRxVal<uint>> hpOpt;
      public readonly BaseCar car;
      public readonly UnityOptionGraphicStyle graphicStyleOpt;
      public readonly PausePanelBinding pausePanel;
      public readonly IRxRef<bool> goEnabled, tiltEnabled, actionsEnabled;

      public StandardPlayUIConstructorParams(WorldBinding selectedWorld, IRxVal<bool> moveGUIUp, Option<IRxVal<uint>> hpOpt,
        BaseCar car, 
        UnityOptionGraphicStyle graphicStyleOpt,
        PausePanelBinding pausePanel, IRxRef<bool> goEnabled, IRxRef<bool> tiltEnabled, IRxRef<bool> actionsEnabled
      ) {
        this.selectedWorld = selectedWorld; 
        this.moveGUIUp = moveGUIUp; 
        this.hpOpt = hpOpt;
        this.car = car;
        this.graphicStyleOpt = graphicStyleOpt;
        this.pausePanel = pausePanel;
        this.goEnabled = goEnabled;
        this.tiltEnabled = tiltEnabled;
        this.actionsEnabled = actionsEnabled;
      }
    }
  }
}
