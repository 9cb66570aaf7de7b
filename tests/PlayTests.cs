/*
 * Plays the example's scenes end to end: each test loads a scene kind, drives it with text
 * commands such as frames, press, release, key, contact, enter and exit, and asserts on
 * components, active flags and console text. Console output goes to a StringWriter so printed
 * sounds and screens can be checked, and tests run one at a time because EngineHost's object list,
 * Time and Console are shared static state.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Code.Cars;
using Assets.Code.Screens.Bindings;
using Assets.Code.Screens.PlayUI;
using com.beltelor.LORVARELLib.Functional;
using com.beltelor.LORVARELLib.Reactive;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// The jobs as the game plays them: the example's scene, started by Main, driven by its commands.
public class PlayTests {
  readonly StringWriter console = new StringWriter();

  /// <summary>
  /// xUnit builds a new instance per test, so each test reads only its own output.
  /// </summary>
  public PlayTests() => Console.SetOut(console);

  static void load(string kind, params string[] lines) {
    Scene.load(kind);
    run(lines);
  }

  static void run(params string[] lines) {
    // Each command must reply with an empty string; Assert.Equal shows any other reply in the
    // failure.
    foreach (var line in lines) Assert.Equal("", Scene.command(line));
  }

  static T get<T>(string name) => Scene.find(name).GetComponent<T>();
  static bool active(string name) => Scene.find(name).activeInHierarchy;
  /// <summary>
  /// Looks only at live objects, and Destroy removes objects from that list, so destroyed ones
  /// count as missing.
  /// </summary>
  static bool exists(string name) => EngineHost.objects.Any(g => g.name == name);
  static Car car => get<Car>("Car");

  static float z(string name) => Scene.z(Scene.find(name));

  [Fact]
  public void teleportMovesOnlyBodyLayerCarsAndSetsEveryBodyVelocity() {
    load("standard", "frames 1");
    // With a collider on the wheel, the wheel entering the teleporter must leave the car at the
    // origin, while the car entering moves it to (50, 5, 0).
    Scene.find("FrontWheel").AddComponent<Collider2D>();
    run("enter Teleporter FrontWheel");
    Assert.Equal(Vector3.zero, Scene.find("Car").transform.position);
    run("enter Teleporter Car");
    Assert.Equal(new Vector3(50, 5, 0), Scene.find("Car").transform.position);
    Assert.All(new[] { "Car", "FrontWheel", "BackWheel" }, n => Assert.Equal(new Vector2(5, 0), get<Rigidbody2D>(n).velocity));
  }

  /// <summary>
  /// Floaters stay active through three frames of enemy contact, are off after contact ends and
  /// nine more frames pass, stay off while Triggers touch the enemy, and return one frame after
  /// that contact ends.
  /// </summary>
  [Fact]
  public void enemyContactDisablesFloatersUntilDisabledFramesPassAndTriggersAreClear() {
    load("standard", "frames 1", "contact Car Enemy on", "frames 2");
    Assert.True(active("Floaters"));
    run("frames 1", "contact Car Enemy off", "frames 9");
    Assert.False(active("Floaters"));
    Assert.True(active("Triggers"));
    run("contact Triggers Enemy on", "frames 5");
    Assert.False(active("Floaters"));
    run("contact Triggers Enemy off", "frames 1");
    Assert.True(active("Floaters"));
    Assert.False(active("Triggers"));
  }

  /// <summary>
  /// Compares name and loop as one tuple so a failure shows both.
  /// </summary>
  static void animation(string name, bool loop) {
    var skeleton = get<SkeletonAnimation>("Sprites");
    Assert.Equal((name, loop), (skeleton.AnimationName, skeleton.loop));
  }

  [Fact]
  public void skateboardAnimationFollowsTheCarsState() {
    load("skateboard", "contact FrontWheel Ground on", "frames 1");
    animation("idle", true);
    run("press Go", "frames 1", "release Go", "frames 40");
    animation("kick", true);
    run("frames 10");
    animation("idle", true);
    run("contact Car Rail on", "frames 1");
    animation("rail", true);
    run("contact Car Rail off", "contact FrontWheel Ground off", "frames 1");
    animation("ride", false);
    // Off the ground, a rising body expects jump and a falling one expects fall.
    car.body.velocity = new Vector2(3, 3);
    run("frames 1");
    animation("jump", false);
    car.body.velocity = new Vector2(3, -3);
    run("frames 1");
    animation("fall", false);
    run("contact FrontWheel Ground on", "frames 1");
    animation("ride", true);
  }

  [Fact]
  public void standardGoesAndTiltsOnlyWhileNotPaused() {
    load("standard", "frames 1", "press Go");
    Assert.True(car.gas);
    run("release Go", "key rightTrigger on", "frames 1");
    Assert.True(car.gas);
    run("key rightTrigger off", "frames 1", "press TiltLeft");
    Assert.Equal((false, -1f), (car.gas, car.tilt));
    run("release TiltLeft", "press Back", "release Back", "press Go", "key right on", "frames 1");
    // With PausePanel up, Go and the right key leave gas off and tilt at 0.
    Assert.Equal((true, false, 0f), (active("PausePanel"), car.gas, car.tilt));
    run("key right off", "frames 1", "press Resume", "release Resume", "press Go");
    Assert.Equal((false, true), (active("PausePanel"), car.gas));
    run("press TiltLeft", "frames 40");
    // After Resume, 40 frames of gas and left tilt must give an x velocity from 10 to 10.4 and an
    // angular velocity of -40 to three decimals.
    Assert.InRange(car.body.velocity.x, 10, 10.4f);
    Assert.Equal(-40, car.body.angularVelocity, 3);
  }

  [Fact]
  public void goAnswersOnlyWhileGoIsEnabled() {
    Scene.load("standard");
    var goEnabled = RxRef.a(false);
    // Wires the play UI by hand with goEnabled as a ref that starts false, so the test can turn Go
    // on midway; the other arguments are null, None or refs holding true.
    new StandardPlayUI.Init(get<StandardPlayUI>("PlayUI"), new StandardPlayUI.StandardPlayUIConstructorParams(
      null, null, F.none<IRxVal<uint>>(), car, null, get<PausePanelBinding>("PausePanel"), goEnabled, RxRef.a(true), RxRef.a(true)
    ));
    run("press Go");
    Assert.False(car.gas);
    goEnabled.value = true;
    // After enabling, a fresh press is what sets gas.
    run("release Go", "press Go");
    Assert.True(car.gas);
  }

  [Fact]
  public void skateboardJumpsOnlyFromTheGroundAfterItsCooldown() {
    load("skateboard", "frames 1", "press Jump");
    // Jump without ground contact leaves the y velocity at 0.
    Assert.Equal(0, car.body.velocity.y);
    run("contact FrontWheel Ground on", "key x on", "frames 1", "key x off", "frames 1", "press Jump");
    Assert.Equal(30, car.body.velocity.y);
    // After the cooldown the velocity must reach 60: the stub body keeps its 30, so a second jump
    // of 30 adds to it.
    run("frames 50", "key zeroKey on", "frames 1");
    Assert.Equal(60, car.body.velocity.y);
  }

  [Fact]
  public void rcTurboBoostsForItsDurationThenCoolsDown() {
    load("rc", "frames 1", "press Turbo", "release Turbo");
    Assert.Equal((20f, 60f, true), (car.maxSpeed, car.forceRight, get<ParticleSystem>("Flames").emission.enabled));
    // The stub's PlayClipAtPoint prints the clip's name, so this checks that the turbo sound
    // played.
    Assert.Contains("Sound: turbo", console.ToString());
    run("frames 25");
    Assert.Equal(0.5f / 3, get<Image>("TurboFill").fillAmount, 3);
    // Turbo is over and still cooling down: a press now changes nothing, and after 100 more frames
    // a press works again.
    run("frames 26", "press Turbo");
    Assert.Equal((10f, 20f, false), (car.maxSpeed, car.forceRight, get<ParticleSystem>("Flames").emission.enabled));
    run("frames 100", "press Turbo");
    Assert.Equal(20f, car.maxSpeed);
  }

  [Fact]
  public void tankCannonTurnsWithinItsBindingsLimitsAndGoAnswersOnlyToA() {
    load("tank", "frames 1", "key leftTrigger on", "frames 10");
    Assert.Equal(-16.2f, z("Cannon"), 2);
    Assert.True(active("CannonTarget"));
    // Five more frames stop the cannon at -20 rather than carrying it past.
    run("frames 5");
    Assert.Equal(-20f, z("Cannon"), 2);
    run("key leftTrigger off", "key rightTrigger on", "frames 2");
    // Turning back with rightTrigger must not set gas; only key a does.
    Assert.Equal((-18.2f, false), ((float)Math.Round(z("Cannon"), 2), car.gas));
    run("key rightTrigger off", "key a on", "frames 1", "key a off");
    Assert.True(car.gas);
  }

  [Fact]
  public void transformerShootsTheClosestTargetInTheAreaOrStraightAhead() {
    load("transformer", "frames 1", "enter TargetArea Target1", "enter TargetArea Target2", "key x on", "frames 2", "key x off");
    // With two targets in the area, key x transforms the car and the shot heads upward.
    Assert.Equal((true, false), (active("Transformed"), active("Untransformed")));
    Assert.True(Scene.find("Projectile(Clone)").transform.position.y > 0);
    run("frames 50", "exit TargetArea Target1");
    Assert.Equal((false, true, true), (exists("Projectile(Clone)"), active("Untransformed"), exists("Target1")));
    for (var shot = 0; shot < 2; shot++) run("press Transform", "frames 70");
    Assert.False(exists("Target2"));
    run("press Transform", "frames 5");
    var position = Scene.find("Projectile(Clone)").transform.position;
    // With no target in the area the shot flies straight ahead along x, reaching (1, 0) after 5
    // frames.
    Assert.Equal((1f, 0f), ((float)Math.Round(position.x, 3), position.y));
    run("frames 150", "enter TargetArea Target1", "press Transform", "frames 5");
    // The target is destroyed mid-flight; after frames of 0.02 s and 0.03 s the projectile must
    // still exist.
    UnityEngine.Object.Destroy(Scene.find("Target1"));
    EngineHost.frame(0.02f);
    EngineHost.frame(0.03f);
    Assert.True(exists("Projectile(Clone)"));
  }

  [Fact]
  public void startShowsTheLevelFinishedScreenForTheRCCarsPlace() {
    // The car entering Finish first must show Complete; the rival entering first shows Failed.
    load("rc", "frames 1", "enter Finish Car", "enter Finish Car");
    Assert.Contains("Rocq", console.ToString());
    Assert.Equal((true, false), (active("Complete"), active("Failed")));
    load("rc", "frames 1", "enter Finish Rival", "enter Finish Car");
    Assert.Equal((false, true), (active("Complete"), active("Failed")));
  }
}
