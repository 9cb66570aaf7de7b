/*
 * Named physics layers 8 to 12. Each converts to its layer number implicitly and gives a one-bit
 * mask, e.g. Ground (9) gives 1 << 9 = 512.
 */
namespace Assets.Code.Cars {
  public struct SRLayers {
    public static readonly SRLayers
      Body = new SRLayers(8), Ground = new SRLayers(9), Rail = new SRLayers(10),
      Enemy = new SRLayers(11), Enemy_Wheel = new SRLayers(12);

    public readonly int layer;

    SRLayers(int layer) { this.layer = layer; }

    public int mask => 1 << layer;
    public static implicit operator int(SRLayers layers) => layers.layer;
  }
}
