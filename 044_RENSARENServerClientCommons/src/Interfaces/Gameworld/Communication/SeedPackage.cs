/*
 * Value type holding four unsigned 32-bit seeds, which ToString prints comma-separated in order.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication
{
  public struct SeedPackage
  {
    public uint Seed0 { get; set; }

    public uint Seed1 { get; set; }

    public uint Seed2 { get; set; }

    public uint Seed3 { get; set; }

    public SeedPackage(uint seed0, uint seed1, uint seed2, uint seed3)
      : this()
    {
      Seed0 = seed0;
      Seed1 = seed1;
      Seed2 = seed2;
      Seed3 = seed3;
    }

    public override string ToString()
    {
      return string.Format("{0}, {1}, {2}, {3}", Seed0, Seed1, Seed2, Seed3);
    }
  }
}
