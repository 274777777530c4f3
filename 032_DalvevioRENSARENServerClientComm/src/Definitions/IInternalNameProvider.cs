/*
 * Contract for a readable and writable InternalName, which WeightedLootTable implements.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions
{
  public interface IInternalNameProvider
  {
    string InternalName { get; set; }
  }
}
