/*
 * Tests game screens, advanced-settings parsing, settings printing, offerwall ban modes and
 * analytics start-up, with most checks done through a scene helper. The constructor sends Console
 * output into a StringWriter, and tests read it to count or match logged lines. xUnit builds a new
 * instance for each test, so each test starts with empty output.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Text.Json;
using Assets.Code.Configuration;
using Assets.Code.Models;
using Assets.Code.Screens;
using Assets.Code.Screens.Events;
using Assets.Code.Screens.Forwarded;
using Assets.Code.Screens.enums;
using Assets.Code.Sounds;
using com.beltelor.LORVARELGame.AdNetworks;
using com.beltelor.LORVARELGame.Init;
using com.beltelor.LORVARELLib.Data;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Logger;
using com.beltelor.LORVARELLib.Reactive;
using Xunit;
using static com.beltelor.LORVARELGame.AdNetworks.ShowOfferwallScreenOpts.BanMode;

public class RuleTests {
  readonly StringWriter console = new StringWriter();

  /// <summary>
  /// Console.SetOut runs before any test body, so log lines the code writes during the test land in
  /// console.
  /// </summary>
  public RuleTests() => Console.SetOut(console);

  [Fact]
  public void levelFinishedScreenShowsTheStepsForALossOrAWinAndSendsHome() {
    Scene.load("standard");
    var events = new List<ScreenEvent>();
    var stream = new Subject<ScreenEvent>();
    // Each event the screen pushes into stream is added to events, which the last assert checks.
    stream.subscribe(events.Add);
    var screen = Scene.find("LevelFinished").GetComponent<LevelFinishedScreenNoCoins>().createScreen(
      stream, new WorldModel(Scene.find("World").GetComponent<WorldBinding>()), null, null, F.none<GameCoinsModel>(), F.none<SoundInfo>()
    );
    // Read anew on each call, keeping the listed order, so the same helper can check the state
    // after each prepare and activate step.
    string[] shown() => new[] { "LevelFinished", "Failed", "Complete", "Star1", "Star3", "Timer", "Buttons", "RateUs" }
      .Where(n => Scene.find(n).activeInHierarchy).ToArray();

    // Loss then win: the assert below shows that a win hides the Failed and Timer objects left on
    // from the loss before it.
    foreach (var won in new[] { false, true }) {
      screen.prepareForShowing(new LevelId(), new LevelCompletedData(won), F.none<AdvancedLevelResult>(), false);
      screen.onBecomeActive();
    }
    Assert.Equal(new[] { "LevelFinished", "Complete", "Star1", "Star3", "Buttons", "RateUs" }, shown());
    // Back to a loss, which hides Complete and both stars again.
    screen.prepareForShowing(new LevelId(), new LevelCompletedData(false), F.none<AdvancedLevelResult>(), false);
    screen.onBecomeActive();
    Assert.Equal(new[] { "LevelFinished", "Failed", "Timer", "Buttons", "RateUs" }, shown());
    // Splitting on a text gives one more piece than it has matches: three activations give four
    // pieces, so the count is 3.
    Assert.Equal(3, console.ToString().Split("Interstitial shown").Length - 1);
    // A press and release of Home must yield just one HomeClicked event.
    Scene.command("press Home");
    Scene.command("release Home");
    Assert.Equal(new ScreenEvent[] { ScreenEventHomeClicked.instance }, events);
  }

  /// <summary>
  /// The "fuel" argument is the prefix on each error message checked below.
  /// </summary>
  static Either<string, AdvancedSettings> parse(string json) => AdvancedSettings.parser("fuel", JsonDocument.Parse(json).RootElement);

  [Fact]
  public void advancedSettingsParserReadsItsKeysOrNamesTheFault() {
    // fold throws the Left message, so a parse failure fails the test with its reason.
    var settings = parse("""{"max-fuel": 5, "fuel-wait-seconds": 90, "free-refills": true}""").fold(l => throw new Exception(l), s => s);
    Assert.Equal((5, Duration.fromSeconds(90), true), (settings.maxFuel, settings.fuelWait, settings.freeRefills));
    Assert.Equal("fuel: 'free-refills' is missing", parse("""{"max-fuel": 5, "fuel-wait-seconds": 90}""").__unsafeGetLeft);
    // A quoted "5" is rejected, so strings are not read as numbers.
    Assert.Equal("fuel: 'max-fuel' is not an int", parse("""{"max-fuel": "5", "fuel-wait-seconds": 90, "free-refills": true}""").__unsafeGetLeft);
    Assert.Equal("fuel: 'free-refills' is not a bool", parse("""{"max-fuel": 5, "fuel-wait-seconds": 90, "free-refills": 1}""").__unsafeGetLeft);
    Assert.True(parse("[]").isLeft);
  }

  [Fact]
  public void settingsRecordsPrintTheirCollectionsAndOptionsReadably() {
    var general = new GeneralGameSettings(
      true, ImmutableArray.Create(ScreensEnum.Start, ScreensEnum.Play),
      new Dictionary<ScreensEnum, ShowOfferwallScreenOpts> { [ScreensEnum.LevelFinished] = new ShowOfferwallScreenOpts(Both) },
      false, true
    );
    // The expected text keeps a trailing ", " before the closing bracket, and the dictionary
    // prints as a list of pairs.
    Assert.Equal(
      "GeneralGameSettings[alwaysRefreshBanner: True, showBannerScreens: [Start, Play], " +
      "showOfferwallScreens: [[LevelFinished, ShowOfferwallScreenOpts[banMode: Both]]], " +
      "startScreenMoreGamesEnabled: False, startScreenRateUsEnabled: True, ]",
      general.ToString()
    );
    Assert.Equal("AnalyticsData[experimentName: Some(a)] AnalyticsData[experimentName: None]",
      $"{new AnalyticsData(F.some("a"))} {new AnalyticsData(F.none<string>())}");
  }

  [Fact]
  public void banModeMatchesTheSidesItHandles() {
    var game = F.left<GameHandledOfferwallFns, SdkHandledOfferwallFns>(new GameHandledOfferwallFns());
    var sdk = F.right<GameHandledOfferwallFns, SdkHandledOfferwallFns>(new SdkHandledOfferwallFns());
    // Expected results: None matches neither side, GameHandled only Left, SDKHandled only Right,
    // and Both matches both.
    Assert.Equal(
      new[] { (false, false), (true, false), (false, true), (true, true) },
      new[] { None, GameHandled, SDKHandled, Both }.Select(mode => (mode.matches(game), mode.matches(sdk)))
    );
  }

  [Fact]
  public void rocqInitializeLogsOnlyWhileDebugIsOn() {
    Log.isDebug = false;
    RocqAnalytics.instance.initialize();
    Log.isDebug = true;
    RocqAnalytics.instance.initialize();
    // Exact equality proves the call with debug off logged nothing.
    Assert.Equal("[DEBUG] Not initializing Rocq, not enabled or not building for Android." + Environment.NewLine, console.ToString());
  }
}
