/*
 * Holds an unsigned 64-bit faction id fixed at construction.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
  public class FactionComponent
  {
    public ulong Id { get; private set; }

    public FactionComponent(ulong faction)
    {
      Id = faction;
    }
  }
}
