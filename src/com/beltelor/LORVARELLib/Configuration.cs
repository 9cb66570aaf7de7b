/*
 * Reads typed settings from a JSON object: configParser wraps an Object element in a Config or
 * gives a Left naming the path and the kind found, and Config's getters throw on a missing key or
 * a wrong kind. flatMapTry chains a step after a parser and catches those throws, so reading a
 * Config inside f yields an Either.
 */
using System;
using System.Text.Json;
using com.beltelor.LORVARELLib.Functional;

namespace com.beltelor.LORVARELLib.Configuration {
  /// A JSON object found at path; a missing or mistyped key throws.
  public class Config {
    public delegate Either<string, A> Parser<A>(string path, JsonElement node);

    public static readonly Parser<Config> configParser = (path, node) =>
      node.ValueKind == JsonValueKind.Object
        ? F.right<string, Config>(new Config(node))
        : F.left<string, Config>($"{path}: expected an object, got {node.ValueKind}");

    readonly JsonElement node;

    Config(JsonElement node) { this.node = node; }

    public int getInt(string key) {
      var v = get(key);
      // TryGetInt32 fails for 1.5 or for values past the Int32 range, and those throw like a
      // non-number.
      return v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : throw mistyped(key, "an int");
    }

    public bool getBool(string key) => get(key).ValueKind switch {
      JsonValueKind.True => true,
      JsonValueKind.False => false,
      _ => throw mistyped(key, "a bool")
    };

    JsonElement get(string key) => node.TryGetProperty(key, out var v) ? v : throw new Exception($"'{key}' is missing");
    static Exception mistyped(string key, string type) => new Exception($"'{key}' is not {type}");
  }

  public static class ConfigExts {
    /// A throw in f becomes a Left naming the path and the reason.
    public static Config.Parser<B> flatMapTry<A, B>(this Config.Parser<A> parser, Func<string, A, B> f) =>
      (path, node) => parser(path, node).fold(
        F.left<string, B>,
        a => {
          // A Left from parser passes through unchanged and f is not called.
          try { return F.right<string, B>(f(path, a)); }
          catch (Exception e) { return F.left<string, B>($"{path}: {e.Message}"); }
        }
      );
  }
}
