/*
 * Awake builds one set of constructor parameters from the serialized world, car and pause panel,
 * then picks the Init that matches the play UI's runtime type. Only the RC branch does more: when
 * its race finish is reported, it creates the level-finished screen, prepares it with the result
 * and activates it. Screen events are only logged.
 */
using Assets.Code.Cars;
using Assets.Code.Models;
using Assets.Code.Screens;
using Assets.Code.Screens.Bindings;
using Assets.Code.Screens.Events;
using Assets.Code.Screens.PlayUI;
using Assets.Code.Sounds;
using com.beltelor.LORVARELGame.Analytics;
using com.beltelor.LORVARELGame.Init;
using com.beltelor.LORVARELGame.unity_serialization;
using com.beltelor.LORVARELLib.Components.Interfaces;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Logger;
using com.beltelor.LORVARELLib.Reactive;
using UnityEngine;

namespace Assets.Code {
  /// The game's start: sets the play UI of the scene going for its car, and shows the
  /// level-finished screen once an RC race is over.
  public class Main : MonoBehaviour, IMB_Awake {
    [SerializeField] PlayUI playUI;
    [SerializeField] BaseCar car;
    [SerializeField] PausePanelBinding pausePanel;
    [SerializeField] WorldBinding world;
    [SerializeField] LevelFinishedScreen levelFinishedScreen;

    public void Awake() {
      // Analytics are initialized before any play UI is built.
      RocqAnalytics.instance.initialize();
      var parameters = new StandardPlayUI.StandardPlayUIConstructorParams(
        world, RxVal.a(false), F.none<IRxVal<uint>>(), car, new UnityOptionGraphicStyle(), pausePanel,
        RxRef.a(true), RxRef.a(true), RxRef.a(true)
      );
      var screenEvents = new Subject<ScreenEvent>();
      // Screen events, such as home clicks, go only to the debug log.
      screenEvents.subscribe(e => Log.rdebug($"Screen event: {e}"));
      switch (playUI) {
        // Only SkateboardPlayUI needs the wheeled car, so the cast fails for a car that isn't a
        // BaseCarWithWheels.
        case SkateboardPlayUI skateboard: new SkateboardPlayUI.Init(skateboard, parameters, (BaseCarWithWheels) car); break;
        case RCPlayUI rc:
          new RCPlayUI.Init(rc, parameters).onRCFinished.subscribe(place => {
            var screen = levelFinishedScreen.createScreen(
              screenEvents, new WorldModel(world), null, new LORVARELAnalytics(), F.none<GameCoinsModel>(), F.none<SoundInfo>()
            );
            // The level counts as won only for FinishPlace.First; Second or any later place gives
            // won false.
            screen.prepareForShowing(new LevelId(), new LevelCompletedData(place == FinishPlace.First), F.none<AdvancedLevelResult>(), false);
            screen.onBecomeActive();
          });
          break;
        case TankCannonTiltPlayUI tank: new TankCannonTiltPlayUI.Init(tank, parameters); break;
        case TransformerPlayUI transformer: new TransformerPlayUI.Init(transformer, parameters); break;
        // Any other play UI is cast to StandardPlayUI.
        default: new StandardPlayUI.Init((StandardPlayUI) playUI, parameters); break;
      }
    }
  }
}
