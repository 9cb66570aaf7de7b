// The host's part, what the engine and a loaded scene would do: builds a scene of GameObjects
// through the engine stand-in, with Main to start the game, then turns typed lines into frames,
// touches, controller actions, contacts and triggers, and prints the scene on `dump`.
using System;
using System.Linq;
using System.Text;
using Assets.Code;
using Assets.Code.Cars;
using Assets.Code.Screens;
using Assets.Code.Screens.Bindings;
using Assets.Code.Screens.Forwarded;
using Assets.Code.Screens.PlayUI;
using Assets.Code.Sounds;
using Assets.Code.Transformers;
using Code.events;
using com.beltelor.LORVARELGame.Components.Controller;
using com.beltelor.LORVARELGame.unity_serialization;
using com.beltelor.LORVARELLib.Components;
using InControl;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

// A missing or unknown kind prints the accepted kinds joined by | and exits with 1 before any
// scene is built.
if (args.Length == 0 || !Scene.kinds.Contains(args[0])) {
  Console.WriteLine($"Usage: dotnet run --project example -- {string.Join("|", Scene.kinds)}");
  return 1;
}
// The scene is built once before reading input; every later line acts on it.
Scene.load(args[0]);
string line;
while ((line = Console.ReadLine()) != null) Console.Write(Scene.command(line));
return 0;

public static class Scene {
  /// <summary>
  /// The accepted scene kinds; load gives each one its own setup except standard, which gets the
  /// defaults.
  /// </summary>
  public static readonly string[] kinds = { "standard", "skateboard", "rc", "tank", "transformer" };

  /// An active object of that name first.
  public static GameObject find(string name) =>
    EngineHost.objects.OrderBy(g => !g.activeInHierarchy).FirstOrDefault(g => g.name == name)
    ?? throw new ArgumentException($"No object named {name}");

  /// <summary>
  /// Throws ArgumentException when the object or component is missing, which command turns into a
  /// printed message.
  /// </summary>
  static T get<T>(string name) => find(name).GetComponent<T>() ?? throw new ArgumentException($"{name} has no {typeof(T).Name}");

  /// <summary>
  /// Reads every field of the shared PlayerActions by reflection and returns the one whose Name
  /// equals the word; e.g. key x on finds the action built with x.
  /// </summary>
  static PlayerAction action(string name) =>
    typeof(InputController.PlayerActions).GetFields().Select(f => (PlayerAction)f.GetValue(InputController.playerActions))
      .FirstOrDefault(a => a.Name == name) ?? throw new ArgumentException($"No action named {name}");

  /// Runs one command line and returns what it prints.
  public static string command(string line) {
    // Empty entries are dropped, so repeated spaces do no harm, and a blank line gives no words
    // and prints nothing.
    var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try {
      switch (w.FirstOrDefault()) {
        case null: break;
        case "frames":
          // Each step is 0.02 seconds, so frames 50 advances one second; a count of zero or less
          // runs no steps.
          for (var i = int.Parse(w[1]); i > 0; i--) EngineHost.frame(0.02f);
          break;
        // Sends a pointer down for press and a pointer up for release to the named object.
        case "press": case "release": EngineHost.pointer(find(w[1]), w[0] == "press"); break;
        // Only the exact word on presses the action; any other third word releases it.
        case "key": action(w[1]).IsPressed = w[2] == "on"; break;
        case "contact":
          // The collider is removed first, so a repeated on adds it only once and off simply
          // leaves it out.
          var contacts = get<Rigidbody2D>(w[1]).contacts;
          contacts.Remove(get<Collider2D>(w[2]));
          if (w[3] == "on") contacts.Add(get<Collider2D>(w[2]));
          break;
        // Delivers a trigger enter or exit to the object named second, with the collider of the
        // object named third.
        case "enter": case "exit": EngineHost.trigger(find(w[1]), get<Collider2D>(w[2]), w[0] == "enter"); break;
        case "dump": return dump();
        // Returns early, before the shared empty result, with its own newline.
        default: return $"Unknown command {w[0]}\n";
      }
      return "";
    }
    catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
      return e.Message + "\n";
    }
  }

  static string dump() {
    var s = new StringBuilder();
    // Only active objects are listed, so everything under the inactive Prefabs object is left out.
    foreach (var g in EngineHost.objects.Where(o => o.activeInHierarchy)) {
      // The angle prints with at most one decimal, e.g. 12.34 gives 12.3 and 90 gives 90.
      s.Append($"{g.name} at {g.transform.position} z {z(g):0.#}");
      // Each extra part appears only when the object has that component.
      if (g.GetComponent<Rigidbody2D>() is { } body) s.Append($" velocity {body.velocity} spin {body.angularVelocity:0.##}");
      if (g.GetComponent<SkeletonAnimation>() is { } animation) s.Append($" animation {animation.AnimationName} loop {animation.loop}");
      if (g.GetComponent<Image>() is { } image) s.Append($" fill {image.fillAmount:0.##}");
      if (g.GetComponent<ParticleSystem>() is { } particles) s.Append($" emitting {particles.emission.enabled}");
      s.AppendLine();
    }
    return s.ToString();
  }

  /// The angle of g's x axis, in degrees.
  public static float z(GameObject g) {
    // Rotating the unit x vector and taking atan2 gives degrees from -180 to 180; a 90 degree turn
    // maps right to (0, 1), giving 90.
    var right = g.transform.rotation * Vector3.right;
    return MathF.Atan2(right.y, right.x) * 180 / MathF.PI;
  }

  /// <summary>
  /// The position is set after parenting, as a world position with z 0.
  /// </summary>
  static GameObject make(string name, GameObject parent = null, int layer = 0, float x = 0, float y = 0) {
    var g = new GameObject(name) { layer = layer };
    if (parent) g.transform.parent = parent.transform;
    g.transform.position = new Vector3(x, y, 0);
    return g;
  }

  /// Serialized values, given as a scene load gives them.
  static T with<T>(T o, params object[] fields) {
    // Fields come as name and value pairs; an odd count makes the last name read past the end and
    // throw IndexOutOfRangeException.
    for (var i = 0; i < fields.Length; i += 2) EngineHost.set(o, (string)fields[i], fields[i + 1]);
    return o;
  }

  static T add<T>(GameObject g, params object[] fields) where T : Component => with(g.AddComponent<T>(), fields);
  /// <summary>
  /// Fills UnityOption's two serialized fields, so the result's value holds the given value, e.g.
  /// (5, 0) for the teleporter.
  /// </summary>
  static T some<T>(object value) where T : new() => with(new T(), "isSome", true, "_value", value);
  /// <summary>
  /// An object with only a Rigidbody2D, placed under a parent if one is given.
  /// </summary>
  static Rigidbody2D body(string name, GameObject parent = null, int layer = 0) => make(name, parent, layer).AddComponent<Rigidbody2D>();

  /// <summary>
  /// A collider-only object at the origin with no parent, on the given layer.
  /// </summary>
  static GameObject collider(string name, int layer) {
    var g = make(name, null, layer);
    g.AddComponent<Collider2D>();
    return g;
  }

  static DualButtonModule dual(string name, GameObject parent) {
    var g = make(name, parent);
    // Builds the named object with Left and Right children, each with a UIDownUp, and wires them
    // into the module's left and right fields.
    return add<DualButtonModule>(g, "left", make(name + "Left", g).AddComponent<UIDownUp>(), "right", make(name + "Right", g).AddComponent<UIDownUp>());
  }

  /// Replaces the scene with one for kind's car and play UI.
  public static void load(string kind) {
    // Every existing object is destroyed, iterating a list copied first, so load rebuilds the
    // scene from nothing.
    foreach (var g in EngineHost.objects.ToList()) UnityEngine.Object.Destroy(g);
    var prefabs = make("Prefabs");
    // Kept inactive, so the projectile and tilt prefabs placed under it stay out of play and out
    // of dump.
    prefabs.SetActive(false);
    var ui = make("UI");

    // The car is on the Body layer, the only layer FinishPlaceCounter accepts.
    var carGO = make("Car", layer: SRLayers.Body);
    var carBody = carGO.AddComponent<Rigidbody2D>();
    carGO.AddComponent<Collider2D>();
    var spritesGO = make("Sprites", carGO);
    // Only skateboard gets SkateboardCar, which also tracks rail contact. With gas on, the car is
    // pushed right with force 20 below speed 10, and torque is 50 times tilt.
    var car = with(kind == "skateboard" ? carGO.AddComponent<SkateboardCar>() : carGO.AddComponent<Car>(),
      "body", carBody, "carSprites", spritesGO.AddComponent<CarSprites>(), "wheels", new[] { body("FrontWheel", carGO), body("BackWheel", carGO) },
      "maxSpeed", 10f, "forceRight", 20f, "rotationForce", 50f);
    var triggers = body("Triggers", carGO);
    // The triggers body starts inactive.
    triggers.gameObject.SetActive(false);
    add<CollisionWithEnemyDisabler>(carGO, "body", carBody, "floaters", make("Floaters", carGO), "triggers", triggers, "collisionFrames", 3, "disabledFrames", 10);
    // Ground is the layer the wheels check to decide whether the car is in the air; Rail is the
    // layer SkateboardCar checks.
    collider("Ground", SRLayers.Ground);
    collider("Rail", SRLayers.Rail);
    collider("Enemy", SRLayers.Enemy);
    // The teleporter at x 30 points to a target at (50, 5) and carries a set velocity of (5, 0).
    add<CarTeleport>(make("Teleporter", x: 30), "target", make("TeleportTarget", x: 50, y: 5).transform, "setVelocityTo", some<UnityOptionVector2>(new Vector2(5, 0)));

    // These stay null unless the rc or transformer branch sets them, and each goes only to its own
    // play UI.
    FinishPlaceCounter finish = null;
    SeekingProjectileMovement projectile = null;
    switch (kind) {
      case "skateboard":
        add<SkateboardAnimations>(spritesGO, "skeletonAnimation", spritesGO.AddComponent<SkeletonAnimation>(), "car", car,
          "jumpAnimation", "jump", "fallAnimation", "fall", "rideAnimation", "ride", "railingAnimation", "rail", "kickAnimation", "kick", "idleAnimation", "idle");
        break;
      case "rc":
        add<RCTurboParticles>(spritesGO, "particles", new[] { make("Flames", spritesGO).AddComponent<ParticleSystem>() });
        // The finish line sits at x 100.
        finish = add<FinishPlaceCounter>(make("Finish", x: 100));
        // The rival is a second Body-layer collider with a rigidbody, so it can also take a place
        // at the finish.
        collider("Rival", SRLayers.Body).AddComponent<Rigidbody2D>();
        break;
      case "tank":
        var cannon = make("Cannon", spritesGO);
        var cannonTarget = make("CannonTarget", cannon);
        cannonTarget.SetActive(false);
        // The binding allows -20 to 40, while the tank play UI carries its own -10 to 10.
        add<TankCannonBinding>(cannon, "cannon", cannon.transform, "cannonTargetGraphics", cannonTarget, "minRotateBy", -20f, "maxRotateBy", 40f);
        break;
      case "transformer":
        var transformed = make("Transformed", spritesGO);
        transformed.SetActive(false);
        add<TransformingSprite>(spritesGO, "untransformedGO", make("Untransformed", spritesGO), "transformedGO", transformed);
        var module = make("Module", spritesGO);
        add<TransformingModule>(module, "colliderTargetArea", body("TargetArea", carGO), "transformationAnimation", module.AddComponent<SkeletonAnimation>(),
          "nonSeekingDirection", make("Ahead", carGO, x: 10).transform);
        // Two targets are tagged Target, the same tag the transformer play UI filters on. Each has
        // 2 hit points and a destroy event for itself.
        foreach (var (name, x, y) in new[] { ("Target1", 8f, 3f), ("Target2", 12f, -2f) }) {
          var target = collider(name, 0);
          target.tag = "Target";
          target.transform.position = new Vector3(x, y, 0);
          add<Target>(target, "hitPoints", 2, "onDestroy", new CodeEvent[] { with(new DestroyCodeEvent(), "target", target) });
        }
        var projectileGO = make("Projectile", prefabs);
        // The projectile lives under the inactive Prefabs object; the play UI clones it for each
        // shot.
        projectile = add<SeekingProjectileMovement>(projectileGO, "projectileImage", make("ProjectileImage", projectileGO).transform, "speed", 10, "selfDestroyDelay", 3f);
        break;
    }

    var playUIGO = make("PlayUI", ui);
    // The kind picks the play UI type; standard, and any other value, gets a plain StandardPlayUI.
    StandardPlayUI playUI = kind switch {
      "skateboard" => add<SkateboardPlayUI>(playUIGO, "jumpButton", make("Jump", ui).AddComponent<UIClickForwarder>(), "skateboardTilt", dual("BoardTilt", ui)),
      "rc" => add<RCPlayUI>(playUIGO, "turboDuration", 1f, "turboCooldown", 3f, "turbo", make("Turbo", ui).AddComponent<UIClickForwarder>(),
        "turboParameters", with(new RCPlayUI.CarSpeedParameters(car), "maxSpeed", 20f, "forceRight", 60f), "turboImage", make("TurboFill", ui).AddComponent<Image>(),
        "turboSound", with(new SoundInfo(), "clip", new AudioClip { name = "turbo" }), "finishCounter", finish),
      "tank" => add<TankCannonTiltPlayUI>(playUIGO, "cannonTiltSpeed", 90f, "minRotateBy", -10f, "maxRotateBy", 10f, "tiltCannon", dual("CannonTilt", prefabs)),
      "transformer" => add<TransformerPlayUI>(playUIGO, "transformButton", make("Transform", ui).AddComponent<UIClickForwarder>(), "projectile", projectile,
        "transformAnimation", "transform", "targetTag", "Target"),
      _ => add<StandardPlayUI>(playUIGO)
    };
    // The fields every play UI shares are set after the kind-specific ones, on whichever type was
    // made.
    with(playUI, "uIPosition", ui.transform, "goZone", make("Go", ui).AddComponent<UIDownUp>(),
      "backButtonOpt", some<BackButtonBindingOption>(make("Back", ui).AddComponent<UIClickForwarder>()), "tiltPrefab", some<DualButtonOption>(dual("Tilt", prefabs)));

    var pause = make("PausePanel", ui);
    var screenGO = make("LevelFinished", ui);
    var screen = add<LevelFinishedScreenNoCoins>(screenGO, "failed", make("Failed", screenGO), "complete", make("Complete", screenGO),
      "buttons", make("Buttons", screenGO), "rateUs", make("RateUs", screenGO),
      "stars", new[] { make("Star1", screenGO), make("Star2", screenGO), make("Star3", screenGO) }, "home", make("Home", screenGO).AddComponent<UIClickForwarder>());
    // The finished screen starts hidden; Main's RC branch shows it through onBecomeActive.
    screenGO.SetActive(false);
    // Main is added last, once the play UI, car, pause panel, world and screen it refers to all
    // exist.
    add<Main>(make("Main"), "playUI", playUI, "car", car, "pausePanel", add<PausePanelBinding>(pause, "resume", make("Resume", pause).AddComponent<UIClickForwarder>()),
      "world", add<WorldBinding>(make("World"), "timer", make("Timer", ui)), "levelFinishedScreen", screen);
  }
}
