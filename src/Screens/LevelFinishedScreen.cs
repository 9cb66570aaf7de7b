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
        backing.home.onClick.subscribe(_ => eventStream.OnNext(onHomeClicked));
      }

      public override void prepareForShowing(LevelId levelId, LevelCompletedData data, Option<AdvancedLevelResult> advancedResult, bool firstPlayExperience) {
        foreach (var view in new[] { backing.failed, backing.complete, backing.buttons, backing.rateUs }) view.SetActive(false);
        foreach (var star in backing.stars) star.SetActive(false);
      }

      public override void onBecomeActive() => backing.gameObject.SetActive(true);

      static Future<Unit> show(params GameObject[] views) {
        foreach (var view in views) view.SetActive(true);
        return Future.successful(Unit.instance);
      }

      protected Future<Unit> showFailedScreen() => show(backing.failed);
      protected Future<Unit> showCompleteScreen() => show(backing.complete);
      protected Future<Unit> showStars() => show(backing.stars);

      /// The world's timer shows unless the level was won.
      protected Future<Unit> refreshTimers(LevelCompletedData data) {
        world.timer.SetActive(!data.won);
        return Future.successful(Unit.instance);
      }

      protected Future<Unit> showInterstitialAndButtonsAndRateUs() {
        Interstitial.show();
        return show(backing.buttons, backing.rateUs);
      }
    }
  }
}
