/*
 * Builds the level-finished screen for play without coin features: createScreen passes only the
 * event stream and the world binding to Init, and drops the config, analytics, coins model and ad
 * sound. prepareForShowing stores a workflow closure and onBecomeActive runs it, so
 * prepareForShowing must be called before the screen becomes active.
 */
using System;
using Assets.Code.Configuration;
using Assets.Code.Models;
using Assets.Code.Screens;
using Assets.Code.Screens.Events;
using Assets.Code.Sounds;
using com.beltelor.LORVARELGame.Analytics;
using com.beltelor.LORVARELLib.Concurrent;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Reactive;

namespace Assets.Code.Screens.Forwarded {
    public class LevelFinishedScreenNoCoins : LevelFinishedScreen {
        public override LevelFinishedScreenBase.Init createScreen(IObserver<ScreenEvent> eventStream, WorldModel world, IGameSpecificConfig config, LORVARELAnalytics analytics, Option<GameCoinsModel> coinsModelOpt, Option<SoundInfo> watchAdToGetMoreCoinsSound) =>
            new Init(this, eventStream, world.binding);

        public new class Init : LevelFinishedScreen.Init {
            protected override ScreenEvent onHomeClicked => ScreenEventHomeClicked.instance;
            
            public Init(LevelFinishedScreenNoCoins backing, IObserver<ScreenEvent> eventStream, WorldBinding world) : base(backing, eventStream, world) { }

            public override void prepareForShowing(LevelId levelId, LevelCompletedData data, Option<AdvancedLevelResult> advancedResult, bool firstPlayExperience) {
                base.prepareForShowing(levelId, data, advancedResult, firstPlayExperience);

                // A loss shows the failed screen and then refreshes timers. A win shows the
                // complete screen, then zips the timer refresh with the star display and reduces
                // both results to Unit. Both branches end with the interstitial, buttons and
                // rate-us step.
                workflow = () => (
                    !data.won ? showFailedScreen().flatMap(_ => refreshTimers(data)) : // refresh timers has to be triggered here because we don't want the user
                                                                                                    // to grab some elixir and get the level unlocked
                    showCompleteScreen().flatMap(_ =>
                        refreshTimers(data).zip(showStars(), (__, ___) => Unit.instance)
                    )
                ).flatMap(_ => showInterstitialAndButtonsAndRateUs());
            }

            public override void onBecomeActive() {
                base.onBecomeActive();
                // Runs the workflow captured by the latest prepareForShowing call, after the base
                // activation.
                workflow();
            }
        }
    }
}
