/*
 * Shows a level-finished screen part by part. prepareForShowing hides every part, onBecomeActive
 * turns the screen object on, and each protected step activates one group of views. Each step
 * returns a Future once its views are switched, so subclasses can chain the steps in workflow. The
 * home button's clicks go to the event stream as whatever event the subclass supplies.
 */
using System;
using Ads;
using Assets.Code.Models;
using Assets.Code.Screens.Events;
using com.beltelor.LORVARELLib.Components;
using com.beltelor.LORVARELLib.Concurrent;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Reactive;
using UnityEngine;

namespace Assets.Code.Screens {
  public abstract class LevelFinishedScreen : LevelFinishedScreenBase {
    [SerializeField] GameObject failed, complete, buttons, rateUs;
    [SerializeField] GameObject[] stars;
    [SerializeField] UIClickForwarder home;

    /// Each step shows its part of the screen; workflow chains them.
    public new abstract class Init : LevelFinishedScreenBase.Init {
      readonly LevelFinishedScreen backing;
      readonly WorldBinding world;
      protected Func<Future<Unit>> workflow;
      protected abstract ScreenEvent onHomeClicked { get; }

      protected Init(LevelFinishedScreen backing, IObserver<ScreenEvent> eventStream, WorldBinding world) {
        this.backing = backing;
        this.world = world;
        // onHomeClicked is read on every click, so the event sent is the one the subclass gives at
        // that moment.
        backing.home.onClick.subscribe(_ => eventStream.OnNext(onHomeClicked));
      }

      public override void prepareForShowing(LevelId levelId, LevelCompletedData data, Option<AdvancedLevelResult> advancedResult, bool firstPlayExperience) {
        // Hiding the four parts and all stars first means a later showing starts from a blank
        // screen rather than from the previous result.
        setActive(false, backing.failed, backing.complete, backing.buttons, backing.rateUs);
        setActive(false, backing.stars);
      }

      public override void onBecomeActive() => backing.gameObject.SetActive(true);

      static Future<Unit> setActive(bool active, params GameObject[] views) {
        foreach (var view in views) view.SetActive(active);
        // The views are switched before the Future is made, so the work is done by the time the
        // step returns.
        return Future.successful(Unit.instance);
      }

      protected Future<Unit> showFailedScreen() => setActive(true, backing.failed);
      protected Future<Unit> showCompleteScreen() => setActive(true, backing.complete);
      protected Future<Unit> showStars() => setActive(true, backing.stars);
      /// The world's timer shows unless the level was won.
      protected Future<Unit> refreshTimers(LevelCompletedData data) => setActive(!data.won, world.timer);

      protected Future<Unit> showInterstitialAndButtonsAndRateUs() {
        Interstitial.show();
        return setActive(true, backing.buttons, backing.rateUs);
      }
    }
  }
}
