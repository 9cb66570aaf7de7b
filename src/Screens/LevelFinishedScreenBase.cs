/*
 * Sets the contract for level-finished screens. createScreen builds an Init from the event stream,
 * world, config, analytics, optional coin model and sound. Callers then call prepareForShowing
 * with the level result before onBecomeActive, as Main does.
 */
using System;
using Assets.Code.Configuration;
using Assets.Code.Models;
using Assets.Code.Screens.Events;
using Assets.Code.Sounds;
using com.beltelor.LORVARELGame.Analytics;
using com.beltelor.LORVARELLib.Functional;
using UnityEngine;

namespace Assets.Code.Screens {
  public abstract class LevelFinishedScreenBase : MonoBehaviour {
    public abstract Init createScreen(
      IObserver<ScreenEvent> eventStream, WorldModel world, IGameSpecificConfig config, LORVARELAnalytics analytics,
      Option<GameCoinsModel> coinsModelOpt, Option<SoundInfo> watchAdToGetMoreCoinsSound
    );

    public abstract class Init {
      public abstract void prepareForShowing(LevelId levelId, LevelCompletedData data, Option<AdvancedLevelResult> advancedResult, bool firstPlayExperience);
      public abstract void onBecomeActive();
    }
  }
}
