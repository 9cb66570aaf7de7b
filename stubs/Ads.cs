// Stand-in for the ad network: no ad is served here; showing one prints a line.
using System;

namespace Ads {
  public static class Interstitial {
    public static void show() => Console.WriteLine("Interstitial shown");
  }
}
